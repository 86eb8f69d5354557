/*
 * Row type for the ORDER table; unlike the other NUMBER columns in these files, NUMBER here is a
 * string, while LEVELMIN and LEVELMAX are integers.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class ORDER {

	public ORDER () {}

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

	public int TT { get; set; }

	public string ID { get; set; }

	public string LOCATION { get; set; }

	public string REQUIRE { get; set; }

	public string NUMBER { get; set; }

	public int LEVELMIN { get; set; }

	public int LEVELMAX { get; set; }
}
