/*
 * Shows a single-item purchase page over the main menu and reads its input in Update only while it
 * is unpaused. Awake removes the whole object unless one of three ConstInstance purchase flags is
 * on. It then wraps the optional exit and get textures as buttons and finds the MainMenuHandler
 * used for sounds and unpausing. showPage(true) makes input live. The exit button, the back key
 * and a successful purchase all end in handleBack, which hides the page again.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using Paladin.GUI;
using Paladin.Util;
using UnityEngine;

[Serializable]
public class FirstBuyHandler : MonoBehaviour
{
    public GameObject viewObject;

    public GUITexture exitTexture;

    public GUITexture getTexture;

    private CustomButton exitButton;

    private CustomButton getButton;

    private MainMenuHandler mainScript;

    /// <summary>
    /// Starts true, so Update ignores input until showPage(true) runs. It is set again on exit and
    /// on purchase, so a further click cannot start a second one.
    /// </summary>
    private bool isPause;

    public FirstBuyHandler()
    {
        this.isPause = true;
    }

    public virtual void Awake()
    {
        if (!ConstInstance.useFENC_CMIAP && !ConstInstance.useFENC_MMIAP && !ConstInstance.useFENC_CTIAP)
        {
            UnityEngine.Object.Destroy(this.gameObject);
            return;
        }
        if (this.exitTexture)
        {
            this.exitButton = new CustomButton(this.exitTexture);
        }
        if (this.getTexture)
        {
            this.getButton = new CustomButton(this.getTexture);
        }
        this.mainScript = (MainMenuHandler)UnityEngine.Object.FindObjectOfType(typeof(MainMenuHandler));
        if (this.mainScript == null && Debug.isDebugBuild)
        {
            Debug.LogError("找不到 MainMenuHandler 物件");
        }
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (this.isPause)
        {
            return;
        }
        // The back key takes the same path as the exit button.
        if (Utility.onBack_check())
        {
            this.OnButtonExit();
        }
        else
        {
            CustomButton customButton;
            // The click check runs only after the focus check passes, because && stops at the
            // first false operand.
            if ((customButton = this.exitButton) != null && Utility.onButtonFocused_check(customButton, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED) && Utility.onButtonClicked_check(customButton, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
            {
                this.OnButtonExit();
            }
            CustomButton customButton2;
            if ((customButton2 = this.getButton) != null && Utility.onButtonFocused_check(customButton2, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED) && Utility.onButtonClicked_check(customButton2, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
            {
                this.StartCoroutine_Auto(this.OnButtonGet());
            }
        }
    }

    public virtual void PlaySound(int idx)
    {
        if (this.mainScript)
        {
            this.mainScript.PlaySound(idx);
        }
    }

    public virtual void showPage(bool isShow)
    {
        this.isPause = !isShow;
        this.viewObject.SetActiveRecursively(isShow);
    }

    public virtual void OnButtonExit()
    {
        this.isPause = true;
        this.PlaySound(1);
        this.StartCoroutine_Auto(this.handleBack());
    }

    /// <summary>
    /// Pauses input and waits for IAPData's purchase coroutine for Item_Idx_Gold4 to finish. On
    /// success it applies the item through PurchaseWork and closes the page. On failure it
    /// re-enables input so the player can try again or leave.
    /// </summary>
    public virtual IEnumerator OnButtonGet()
    {
        this.isPause = true;
        this.PlaySound(0);
        yield return IAPData.instance.StartCoroutine_Auto(IAPData.instance.doItemPurchase(IAPData.Item_Idx_Gold4));
        if (Debug.isDebugBuild)
        {
            Debug.Log(RuntimeServices.op_Addition("MainMenuHandler Purchase Item_Idx_Gold4, isPurchaseSucceeded: ", (object)IAPData.instance.isPurchaseSucceeded()));
        }
        if (IAPData.instance.isPurchaseSucceeded())
        {
            IAPData.instance.PurchaseWork(IAPData.Item_Idx_Gold4);
            this.StartCoroutine_Auto(this.handleBack());
        }
        else
        {
            this.isPause = false;
        }
        yield break;
    }

    /// <summary>
    /// Waits one frame, unpauses the main menu only if it reports being paused, then hides this
    /// page.
    /// </summary>
    public virtual IEnumerator handleBack()
    {
        yield return null;
        if (this.mainScript && this.mainScript.getPause())
        {
            this.mainScript.setPause(false, false);
        }
        this.showPage(false);
        yield break;
    }
}
