using System.Text;

namespace Paladin.Util
{
	public class Utility
	{
		// Breaks text into lines of at most charsPerLine characters, between words when byWord is set.
		public static string lineWrap(string text, int charsPerLine, bool byWord)
		{
			StringBuilder result = new StringBuilder();
			foreach (string paragraph in text.Split('\n'))
			{
				string line = "";
				foreach (string word in byWord ? paragraph.Split(' ') : new string[] { paragraph })
				{
					string rest = word;
					while (line.Length + (line.Length > 0 ? 1 : 0) + rest.Length > charsPerLine)
					{
						if (line.Length > 0)
						{
							result.Append(line).Append('\n');
							line = "";
							continue;
						}
						result.Append(rest.Substring(0, charsPerLine)).Append('\n');
						rest = rest.Substring(charsPerLine);
					}
					line = line.Length > 0 ? line + " " + rest : rest;
				}
				result.Append(line).Append('\n');
			}
			return result.ToString(0, result.Length - 1);
		}
	}
}
