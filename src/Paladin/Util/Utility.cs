using System.Collections;
using System.Text;
using Paladin.GUI;
using UnityEngine;

namespace Paladin.Util
{
	public class Utility
	{
		// The touch over the button, if any; a touch that begins over it presses it.
		private static bool findTouch(CustomButton button, out Touch touch)
		{
			touch = new Touch();
			if (button == null || button.guiTexture == null || !button.guiTexture.enabled || !button.guiTexture.gameObject.activeInHierarchy)
				return false;
			foreach (Touch t in Input.touches)
			{
				if (!button.guiTexture.HitTest(t.position))
					continue;
				touch = t;
				if (t.phase == TouchPhase.Began)
					button.pressedFingerId = t.fingerId;
				return true;
			}
			return false;
		}

		// True while a touch lies over the button, which then shows focused; else it shows normal.
		public static bool onButtonFocused_check(CustomButton button, Color normal, Color focused)
		{
			Touch touch;
			if (findTouch(button, out touch))
			{
				button.guiTexture.color = focused;
				return true;
			}
			if (button != null && button.guiTexture != null)
			{
				button.guiTexture.color = normal;
				button.pressedFingerId = -1;
			}
			return false;
		}

		// True once, when the finger that pressed the button is released over it (on the press itself when onPress).
		public static bool onButtonClicked_check(CustomButton button, bool onPress, Color focused, Color clicked)
		{
			Touch touch;
			if (!findTouch(button, out touch) || touch.fingerId != button.pressedFingerId)
				return false;
			if (touch.phase != (onPress ? TouchPhase.Began : TouchPhase.Ended))
			{
				button.guiTexture.color = focused;
				return false;
			}
			button.pressedFingerId = -1;
			button.guiTexture.color = clicked;
			return true;
		}

		public static bool onButtonClicked_check(CustomButton button, Color focused, Color clicked)
		{
			return onButtonClicked_check(button, false, focused, clicked);
		}

		// A plain GUITexture: a touch released over it.
		public static bool onButtonClicked_check(GUITexture texture)
		{
			foreach (Touch t in Input.touches)
				if (t.phase == TouchPhase.Ended && texture.enabled && texture.HitTest(t.position))
					return true;
			return false;
		}

		// Android's back key.
		public static bool onBack_check()
		{
			return Input.GetKeyDown(KeyCode.Escape);
		}

		public static bool onExit_check()
		{
			return onBack_check();
		}

		// The Xperia PLAY pad's X (confirm) button and arrows.
		public static bool onXBtn_check()
		{
			return Input.GetKeyDown(KeyCode.JoystickButton0);
		}

		public static bool onUpArrow_check()
		{
			return Input.GetKeyDown(KeyCode.UpArrow);
		}

		public static bool onDownArrow_check()
		{
			return Input.GetKeyDown(KeyCode.DownArrow);
		}

		public static bool onLeftArrow_check()
		{
			return Input.GetKeyDown(KeyCode.LeftArrow);
		}

		public static bool onRightArrow_check()
		{
			return Input.GetKeyDown(KeyCode.RightArrow);
		}

		public static bool hasAnyKeyDown()
		{
			return Input.anyKeyDown;
		}

		public static T[] Shuffle<T>(T[] items)
		{
			for (int i = items.Length - 1; i > 0; i--)
			{
				int j = Random.Range(0, i + 1);
				T tmp = items[i];
				items[i] = items[j];
				items[j] = tmp;
			}
			return items;
		}

		// Waits in real time, also while Time.timeScale is 0.
		public static IEnumerator WaitForRealSeconds(float seconds)
		{
			float end = Time.realtimeSinceStartup + seconds;
			while (Time.realtimeSinceStartup < end)
				yield return null;
		}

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
