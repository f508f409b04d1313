using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One level, read from one line of Resources/levels.txt: the time in seconds, the finish type,
/// the birds to kill, then an item "time:birdtype" for each bird, times falling.
/// </summary>
public class LevelInfo {

	public class Item {
		public int time;
		public int birdtype;
	}

	public int time;
	public int finishtype;
	public int birdsamount;
	public List<Item> items = new List<Item>();

	public LevelInfo(string line) {
		string[] parts = line.Trim().Split(' ');
		time = int.Parse(parts[0], CultureInfo.InvariantCulture);
		finishtype = int.Parse(parts[1], CultureInfo.InvariantCulture);
		birdsamount = int.Parse(parts[2], CultureInfo.InvariantCulture);
		for (int i = 3; i < parts.Length; i++) {
			string[] item = parts[i].Split(':');
			items.Add(new Item { time = int.Parse(item[0], CultureInfo.InvariantCulture), birdtype = int.Parse(item[1], CultureInfo.InvariantCulture) });
		}
	}
}
