/*
 * Holds the six piece colors and a one-letter label for each. It draws random colors from one
 * shared generator, either any color or any color except a given one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class ColorManager
{
	private static System.Random rand = new System.Random();
	public static List<Color> colors; 
	public static Dictionary<Color, string> colorNames;

	static ColorManager()
	{
		colors = new List<Color>();
		colors.Add(Color.red);
		colors.Add(Color.green);
		colors.Add(Color.blue);
		colors.Add(Color.white);
		colors.Add(Color.yellow);
		colors.Add(Color.grey);
		colorNames = new Dictionary<Color, string>();
		colorNames.Add(Color.red, "R");
		colorNames.Add(Color.green, "G");
		colorNames.Add(Color.blue, "B");
		colorNames.Add(Color.white, "W");
		colorNames.Add(Color.yellow, "Y");
		// Grey is labelled "P", not "G", because "G" is already green's label.
		colorNames.Add(Color.grey, "P");
	}

	public static Color random()
	{
		return colors[rand.Next(colors.Count)];		
	}

	public static Color randomButNot(Color color)
	{
		Color output;
		do
		{
			output = colors[rand.Next(colors.Count)];
		}while(output.Equals(color));
		return output;
	}
}
