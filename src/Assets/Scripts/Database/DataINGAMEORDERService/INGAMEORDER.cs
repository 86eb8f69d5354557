/*
 * SQLite4Unity3d row type; the three-argument constructor sets each column but the auto-increment
 * ST, and TIMESTART is kept as text.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class INGAMEORDER {

	public INGAMEORDER () {}
    
    public INGAMEORDER (string ID, int ACTIVE, string TIMESTART) {
        this.ID = ID;
        this.ACTIVE = ACTIVE;
        this.TIMESTART = TIMESTART;
    }
    [PrimaryKey, AutoIncrement]
	public int ST { get; set; }

    public string ID { get; set; }
    
	public int ACTIVE { get; set; }
    
	public string TIMESTART { get; set; }
}
