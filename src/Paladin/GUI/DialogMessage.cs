namespace Paladin.GUI
{
	// A message dialog addressed to someone.
	public class DialogMessage : DialogBase
	{
		public string to = "";

		public virtual void setTo(string text)
		{
			to = text;
		}
	}
}
