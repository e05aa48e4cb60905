namespace TimeManagerEngine
{
	// Reads the balance config: a header line, then one line per action, tab-separated.
	// Columns: name, time, the costs (food, wood, stone, gem, worker, fireman, wizard, humorist)
	// and the rewards (the same names prefixed with "give_"); a missing column counts 0.
	public static class ConfigParser
	{
		const string givePrefix = "give_";

		public static ConfigData GetConfigData(string text)
		{
			var data = new ConfigData();
			data.costs = new ODActionResourcesData();
			data.gives = new ODActionResourcesData();

			string[] header = null;
			foreach (var rawLine in text.Split('\n'))
			{
				var line = rawLine.TrimEnd('\r');
				if (line.Trim().Length == 0 || line.StartsWith("#"))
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
				for (int i = 0; i < header.Length && i < cells.Length; i++)
				{
					var column = header[i].Trim();
					var cell = cells[i].Trim();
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
				give.time = cost.time;

				data.costs.actions_resources.Add(cost);
				data.gives.actions_resources.Add(give);
			}
			return data;
		}

		static void SetValue(ODActionResources res, string column, string cell)
		{
			int value;
			if (!int.TryParse(cell, out value))
			{
				return;
			}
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
