// Stand-in for the I2 Localization plug-in (not I2 itself): terms read from the game's terms file,
// Resources/I2Languages.tsv (a term and its English text on each line, tab between).
using System;
using System.Collections.Generic;
using System.IO;

namespace I2.Loc
{
	public static class ScriptLocalization
	{
		static Dictionary<string, string> terms;

		/// <summary>The term's English text; a term the file lacks comes back as it is.</summary>
		public static string Get(string Term)
		{
			if (terms == null)
			{
				terms = new Dictionary<string, string>();
				foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.tsv")))
				{
					string[] parts = line.Split('\t');
					if (parts.Length == 2)
						terms[parts[0]] = parts[1];
				}
			}
			return terms.TryGetValue(Term, out string text) ? text : Term;
		}
	}
}
