/*
 * Pairs each scene name with a builder method defined in the other parts of Scenes. A list of
 * pairs, unlike a dictionary, keeps the entries in order.
 */
using System;
using System.Collections.Generic;

namespace TimeManagerEngine.Example
{
	// Every scene the scripts load, in build order, with the builder that makes its objects.
	public static partial class Scenes
	{
		/// <summary>
		/// The key is the scene name and can differ from the builder's name: "Comics_upd01" runs
		/// Comics1. Keys are not checked for duplicates.
		/// </summary>
		public static readonly List<KeyValuePair<string, Action>> All = new List<KeyValuePair<string, Action>>
		{
			new KeyValuePair<string, Action>("Loader", Loader),
			new KeyValuePair<string, Action>("MainMenu", MainMenu),
			new KeyValuePair<string, Action>("MetaMap", MetaMap),
			new KeyValuePair<string, Action>("MetaMapCE", MetaMapCE),
			new KeyValuePair<string, Action>("Game_temp", Game_temp),
			new KeyValuePair<string, Action>("Comics_upd01", Comics1),
			new KeyValuePair<string, Action>("Comics_upd02", Comics2),
			new KeyValuePair<string, Action>("Comics_upd03", Comics3),
			new KeyValuePair<string, Action>("Comics_upd04", Comics4),
			new KeyValuePair<string, Action>("Comics_upd05", Comics5),
			new KeyValuePair<string, Action>("Comics_upd06", Comics6),
			new KeyValuePair<string, Action>("Comics_upd07", Comics7),
			new KeyValuePair<string, Action>("ExtrasArt", ExtrasArt),
			new KeyValuePair<string, Action>("ExtrasMusic", ExtrasMusic),
			new KeyValuePair<string, Action>("ExtrasGuide", ExtrasGuide),
		};
	}
}
