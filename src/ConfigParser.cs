namespace TimeManagerEngine
{
	// Reads the balance config: a header line, then one line per action, tab-separated; "#" starts a comment line.
	// Columns: name, time, the costs (food, wood, stone, gem, worker, fireman, wizard, humorist)
	// and the rewards (the same names prefixed with "give_").
	public static class ConfigParser
	{
		const string givePrefix = "give_";

		public static ConfigData GetConfigData(string text)
		{
			var data = new ConfigData();
			data.costs = new ODActionResourcesData();
			data.gives = new ODActionResourcesData();

			string[] header = null;
			foreach (var line in text.Split('\n'))
			{
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}

				var cells = line.Split('\t');
				if (header == null)
				{
					header = cells;
					continue;
				}

				var cost = new ODActionResources();
				var give = new ODActionResources();
				for (int i = 0; i < header.Length; i++)
				{
					var column = header[i];
					var cell = cells[i];
					if (column == "name")
					{
						cost.name = cell;
						give.name = cell;
					}
					else if (column.StartsWith(givePrefix))
					{
						SetValue(give, column.Substring(givePrefix.Length), cell);
					}
					else
					{
						SetValue(cost, column, cell);
					}
				}

				data.costs.actions_resources.Add(cost);
				data.gives.actions_resources.Add(give);
			}
			return data;
		}

		static void SetValue(ODActionResources res, string column, string cell)
		{
			int value = int.Parse(cell);
			switch (column)
			{
				case "time": res.time = value; break;
				case "food": res.food = value; break;
				case "wood": res.wood = value; break;
				case "stone": res.stone = value; break;
				case "gem": res.gem = value; break;
				case "worker": res.worker = value; break;
				case "fireman": res.fireman = value; break;
				case "wizard": res.wizard = value; break;
				case "humorist": res.humorist = value; break;
			}
		}
	}
}
