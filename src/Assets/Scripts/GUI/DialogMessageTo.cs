/*
 * Drives a message dialog with a recipient label and a close button. Awake builds the
 * DialogMessage with the shared font and this transform, wraps the close texture as a button and
 * clears the label. Update polls the dialog's own buttons and the close button each frame. hide
 * and show switch the whole object tree on or off and record the state that isClose reports.
 */
using System;
using ScriptBoo = Boo.Lang.Runtime.RuntimeServices;
using UnityScript.Lang;

[System.Serializable]
public class DialogMessageTo : UnityEngine.MonoBehaviour
{
    public Paladin.GUI.DialogMessage dialogMessage;
    public UnityEngine.GUITexture dialog_close;
    public UnityEngine.GUITexture dialog_background;
    public UnityEngine.GUIText dialog_to;
    private Paladin.GUI.CustomButton backButton;
    private bool isClosed;
    public virtual void Awake()
    {
        dialogMessage = new Paladin.GUI.DialogMessage();
        dialogMessage.Init(ConstInstance.customFont, this.transform);
        backButton = new Paladin.GUI.CustomButton(dialog_close);
        dialog_to.text = string.Empty;
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        dialogMessage.onButtonClicked_check();
        // The click test runs only after the focus test passes, because && stops at the first
        // false result.
        if (Paladin.Util.Utility.onButtonFocused_check(backButton, Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED) && Paladin.Util.Utility.onButtonClicked_check(backButton, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
        {
            hide();
        }
    }
    public virtual bool isClose()
    {
        return isClosed;
    }
    public virtual void hide()
    {
        // Deactivating the object also stops Update, so the close button is not polled again until
        // show is called.
        this.gameObject.SetActiveRecursively(false);
        isClosed = true;
    }
    public virtual void show()
    {
        this.gameObject.SetActiveRecursively(true);
        isClosed = false;
    }
    public virtual void setTo(object text)
    {
        // The value is coerced to a string and given to both the dialog and the on-screen
        // recipient label, so the two always match.
        dialogMessage.setTo((System.String)ScriptBoo.Coerce(text, typeof(System.String)));
        dialog_to.text = (System.String)ScriptBoo.Coerce(text, typeof(System.String));
    }
    public virtual void setMessage(object text)
    {
        dialogMessage.setText((System.String)ScriptBoo.Coerce(text, typeof(System.String)));
    }
    public virtual UnityEngine.Rect getMessageRect()
    {
        return dialog_background.pixelInset;
    }
    public virtual void Main()
    {
    }
}
