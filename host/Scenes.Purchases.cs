// Purchases: the ProductStore scene, the billing plugins of the Main scene and the Korean store test page.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static partial void AddPurchaseScenes()
    {
        builders.Add("ProductStore", ProductStoreScene);
    }

    /// The in-app items on sale, in two rows of four; each button is named by the item's code.
    static readonly int[] storeProducts =
    {
        IAPData.Item_Idx_Gold1, IAPData.Item_Idx_Gold2, IAPData.Item_Idx_Gold3, IAPData.Item_Idx_Gold4,
        IAPData.Item_Idx_RemoveAds, IAPData.Item_Idx_PassAllStage, IAPData.Item_Idx_FreeBullets, IAPData.Item_Idx_FreeGrenades,
    };

    static void ProductStoreScene()
    {
        Tex("ProductStore_Background", 0, 0, 960, 640);
        GameObject store = Obj("ProductStore");
        Sounds(store, "Button", "Error", "BuyBullet", "Back", "Buy", "Armor");
        ProductMain main = store.AddComponent<ProductMain>();
        main.backTexture = Tex("ProductStore_Back", 20, 20, 140, 70);
        main.loadingTexture = Tex("ProductStore_Loading", 430, 270, 100, 100);
        main.boardMoney = Text("ProductStore_Money", 800, 590, "");
        main.products = storeProducts.Select((item, i) =>
        {
            float x = 40 + 230 * (i % 4), y = 330 - 190 * (i / 4);
            ProductData product = Obj("Product_" + i, store.transform).AddComponent<ProductData>();
            product.itemIndex = item;
            product.buttonTexture = Tex(IAPData.ItemCode[item], x, y, 200, 150, product.transform);
            product.buttonTexture.gameObject.AddComponent<ColorAutoChange>();
            product.haveTexture = Tex(IAPData.ItemCode[item] + "_Have", x + 130, y + 80, 60, 60, product.transform);
            product.haveTexture.enabled = false;
            return product;
        }).ToArray();
    }

    /// The purchase logic and each billing plugin, with CheckPlugin removing those this build does not use. The
    /// carrier managers keep themselves and answer on objects of their own names; the Google and Korean store
    /// plugins are kept as their SDKs keep them.
    static partial void AddMainScenePurchaseObjects()
    {
        Obj("IAPData").AddComponent<IAPData>();
        UnityEngine.Object.DontDestroyOnLoad(Plugin("MyGoogleIABEventListener", pluginType.GoogleIAB, typeof(MyGoogleIABEventListener)));
        Plugin("CMBillingAndroidManager", pluginType.FENC_CMIAP, typeof(CMBillingAndroidManager));
        Plugin("MMBillingAndroidManager", pluginType.FENC_MMIAP, typeof(MMBillingAndroidManager));
        Plugin("CTBillingAndroidManager", pluginType.FENC_CTIAP, typeof(CTBillingAndroidManager));
        UnityEngine.Object.DontDestroyOnLoad(Plugin("TStoreIAP", pluginType.TStoreIAP, typeof(TStoreAndroidManager), typeof(TStoreInAppManager)));
        UnityEngine.Object.DontDestroyOnLoad(Plugin("LGIAP", pluginType.LGIAP, typeof(LGAndroidManager), typeof(LGInAppManager)));
        UnityEngine.Object.DontDestroyOnLoad(Plugin("KTIAP", pluginType.KTIAP, typeof(KTAndroidManager), typeof(KTInAppManager)));
    }

    static GameObject Plugin(string name, pluginType type, params Type[] scripts)
    {
        GameObject plugin = Obj(name);
        plugin.AddComponent<CheckPlugin>().type = type;
        foreach (Type script in scripts) plugin.AddComponent(script);
        return plugin;
    }

    /// The Korean carrier store's test page (OnGUI buttons); it removes itself outside T store, LG U+ and KT builds.
    static partial void AddMainMenuPages(MainMenuHandler handler)
    {
        Obj("IAPTestGUI").AddComponent<IAPTestGUI>();
    }
}
