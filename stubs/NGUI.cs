// Stand-in for NGUI, the game's UI kit: widgets keep their values, and Localization reads the game's table.
using UnityEngine;

public class UILabel : Behaviour
{
	public string text = "";
	public FontStyle fontStyle;
	public Color gradientTop;
	public Color gradientBottom;
}

public class UISlider : Behaviour
{
	public float value;
}

public class UIPanel : Behaviour { }

public class UIToggle : Behaviour
{
	public static UIToggle current;
	public Action onChange;
	bool state;

	public bool value
	{
		get => state;
		set
		{
			if (state == value) return;
			state = value;
			var last = current;
			current = this;
			onChange?.Invoke();
			current = last;
		}
	}
}

public class UITweener : Behaviour
{
	public float factor;

	public void PlayForward()
	{
		enabled = true;
		factor = 1f;
	}

	public void PlayReverse()
	{
		enabled = true;
		factor = 0f;
	}

	public void ResetToBeginning() => factor = 0f;
}

public class TweenAlpha : UITweener { }

public class TweenScale : UITweener { }

public class TweenPosition : UITweener { }

public static class Localization
{
	public static string language = "English";
	static string[] languages;
	static Dictionary<string, string[]> table;

	public static string Get(string key)
	{
		if (table == null)
		{
			var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.csv"));
			languages = lines[0].Split(',');
			table = lines.Skip(1).Select(l => l.Split(',')).ToDictionary(row => row[0]);
		}
		int column = Array.IndexOf(languages, language);
		return column > 0 && table.TryGetValue(key, out var row) ? row[column] : key;
	}
}
