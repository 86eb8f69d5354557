/*
 * Row type for the SETTING table; the four-argument constructor fills MUSIC, SOUND, LANGUAGE and
 * NAME, leaving ST for SQLite to assign.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class SETTING {

	public SETTING () {}

	public SETTING(int MUSIC, int SOUND, int LANGUAGE, string NAME) {
		this.MUSIC = MUSIC;
		this.SOUND = SOUND;
		this.LANGUAGE = LANGUAGE;
		this.NAME = NAME;
	}

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

	public int MUSIC { get; set; }

	public int SOUND { get; set; }

	public int LANGUAGE { get; set; }

	public string NAME { get; set; }
}
