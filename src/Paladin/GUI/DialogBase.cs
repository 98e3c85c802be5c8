using UnityEngine;

namespace Paladin.GUI
{
	// A message dialog: its text is a GUIText made under the parent the dialog is given.
	public class DialogBase
	{
		protected GUIText messageText;

		public virtual void Init(Font font, Transform parent)
		{
			GameObject obj = new GameObject("DialogText");
			obj.transform.parent = parent;
			obj.transform.localPosition = new Vector3(0.5f, 0.5f, 1f);
			messageText = obj.AddComponent(typeof(GUIText)) as GUIText;
			messageText.font = font;
			messageText.anchor = TextAnchor.MiddleCenter;
		}

		public virtual void setText(string text)
		{
			messageText.text = text;
		}

		// The dialog's own buttons; a plain message dialog has none.
		public virtual bool onButtonClicked_check()
		{
			return false;
		}
	}
}
