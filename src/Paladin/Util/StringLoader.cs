namespace Paladin.Util
{
	// The game's fixed texts by id (result pages).
	public class StringLoader
	{
		public static string getString(int id)
		{
			switch (id) {
				case 0: return "Stage";
				case 5: return "Best: ";
			}
			return "";
		}
	}
}
