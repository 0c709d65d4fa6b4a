namespace watcherClasses
{
	// icon resource paths, by the number the server sends (races: 1 orc, 2 undead, 3 human, 4 elven, 5 dwarf, 6 kladoks)
	public class dict
	{
		public static string[] Icons = {
			"images/interface/empty",
			"images/icons/champions/champion_orc",
			"images/icons/champions/champion_undead",
			"images/icons/champions/champion_human",
			"images/icons/champions/champion_elven",
			"images/icons/champions/champion_dwarf",
			"images/icons/champions/champion_kladoks"
		};
	}
}
