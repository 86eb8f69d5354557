/*
 * Row type for SQLite4Unity3d; the three-argument constructor sets every column except ST, which
 * SQLite numbers on insert.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class INGAMEACHIEVEMENT {
	public INGAMEACHIEVEMENT (string ID, int STATE, int NUMBER) {
        this.ID = ID;
        this.STATE = STATE;
        this.NUMBER = NUMBER;
    }
    public INGAMEACHIEVEMENT () {}

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

    public string ID { get; set; }
    
	public int STATE { get; set; }

	public int NUMBER { get; set; }
    
}
