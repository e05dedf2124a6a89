using UnityEngine;

namespace Paladin.Util
{
	/// <summary>Input checks and small helpers shared by the screens.</summary>
	public static class Utility
	{
		/// <summary>The back key (Escape on the device) went down this frame.</summary>
		public static bool onBack_check()
		{
			return Input.GetKeyDown(KeyCode.Escape);
		}

		/// <summary>The back key in a stage, which pauses the mission.</summary>
		public static bool onExitDown_check()
		{
			return Input.GetKeyDown(KeyCode.Escape);
		}

		/// <summary>Shuffles the array in place and returns it.</summary>
		public static int[] Shuffle(int[] array)
		{
			for(int i = array.Length - 1; i > 0; i--) {
				int j = Random.Range(0, i + 1);
				int temp = array[i];
				array[i] = array[j];
				array[j] = temp;
			}
			return array;
		}

		/// <summary>
		/// Breaks each line of text after at most chars_per_Line characters; with wordWrap the break
		/// goes at the last space that fits, when there is one.
		/// </summary>
		public static string lineWrap(string text, int chars_per_Line, bool wordWrap)
		{
			string result = "";
			foreach(string paragraph in text.Split('\n')) {
				string line = paragraph;
				while(line.Length > chars_per_Line) {
					int cut = wordWrap ? line.LastIndexOf(' ', chars_per_Line) : -1;
					if(cut <= 0) cut = chars_per_Line;
					result += line.Substring(0, cut).TrimEnd() + "\n";
					line = line.Substring(cut).TrimStart();
				}
				result += line + "\n";
			}
			return result.Substring(0, result.Length - 1);
		}
	}

	/// <summary>Scales between the 800x480 reference screen and the real one.</summary>
	public static class ScreenParameter
	{
		public static float getCurrentScaleX()
		{
			return Screen.width / 800f;
		}

		public static float getReverseScaleX()
		{
			return 800f / Screen.width;
		}

		public static float getReverseScaleY()
		{
			return 480f / Screen.height;
		}
	}
}
