/*
 * Row type stored by SQLite4Unity3d in the ENEMYDECO table, keyed by the auto-increment ST column.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class ENEMYDECO {

    /// <summary>
    /// ST is left at 0, so SQLite assigns the key when the object is inserted.
    /// </summary>
    public ENEMYDECO (string ID, string POSITION, string IDBREAK, int BREAK) {
        this.ID = ID;
        this.POSITION = POSITION;
        this.IDBREAK = IDBREAK;
        this.BREAK = BREAK;
    }
    public ENEMYDECO () {}

    [PrimaryKey, AutoIncrement]
	public int ST { get; set; }

    public string ID { get; set; }
    
    public string POSITION { get; set; }

    public string IDBREAK { get; set; }
    
    public int BREAK { get; set; }

}
