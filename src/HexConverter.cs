/*
 * Converts between Unity colors and six-digit uppercase RRGGBB hex strings; converting back always
 * sets alpha to 1.
 */
using UnityEngine;

public class HexConverter : MonoBehaviour 
{
	public virtual string GetHex (int @decimal)
	{
		string hexDigit = "0123456789ABCDEF";
		// The argument must be 0 to 15, since other values fall outside the digit string and
		// throw.
		return (""+hexDigit[@decimal]);
	}

	public virtual int HexToInt (char hexChar)
	{
		var hs = ""+hexChar;
		switch (hs) {
			case "0":
				return 0;
			case "1":
				return 1;
			case "2":
				return 2;
			case "3":
				return 3;
			case "4":
				return 4;
			case "5":
				return 5;
			case "6":
				return 6;
			case "7":
				return 7;
			case "8":
				return 8;
			case "9":
				return 9;
			case "A":
				return 10;
			case "B":
				return 11;
			case "C":
				return 12;
			case "D":
				return 13;
			case "E":
				return 14;
			case "F":
				return 15;
		}
		// Lowercase letters and any other character map to 0.
		return 0;
	}

	public virtual string RGBToHex (Color color)
	{
		var r = Mathf.Round(color.r*255);
		var g = Mathf.Round(color.g*255);
		var b = Mathf.Round(color.b*255);
		string hexR = GetHex(Mathf.FloorToInt(r / 16));
		// A channel of 1.0 rounds to 255, giving 255/16 floored to 15 and 255 % 16 = 15, which
		// makes "FF".
		string hexR1 = GetHex(Mathf.RoundToInt(r % 16));
		string hexG = GetHex(Mathf.FloorToInt(g / 16));
		string hexG1 = GetHex(Mathf.RoundToInt(g % 16));
		string hexB = GetHex(Mathf.FloorToInt(b / 16));
		string hexB1 = GetHex(Mathf.RoundToInt(b % 16));
			
		return hexR+hexR1+hexG+hexG1+hexB+hexB1;
	}

	public virtual Color HexToRGB (string color)
	{
		// Expects at least six characters with no leading '#'. For example, "FF8000" yields r=1,
		// g=128/255 (about 0.5) and b=0.
		var r = (HexToInt(color[1]) + HexToInt(color[0])*16) / 255f;
		var g = (HexToInt(color[3]) + HexToInt(color[2])*16) / 255f;
		var b = (HexToInt(color[5]) + HexToInt(color[4])*16) / 255f;
		var rgbColor = new Color();
		
		rgbColor.r = r;
		rgbColor.g = g;
		rgbColor.b = b;
		rgbColor.a = 1;
		return rgbColor;
	}
}
