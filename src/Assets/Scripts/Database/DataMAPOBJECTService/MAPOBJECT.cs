/*
 * Row type for the MAPOBJECT table, stored through SQLite4Unity3d.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class MAPOBJECT {

	public MAPOBJECT () {}
    
    /// <summary>
    /// Takes ST as well, so the object can target an existing row in key-based calls like Update or
    /// Delete.
    /// </summary>
    public MAPOBJECT (int ST, string ID, string POSITION, int STATE, int ROTATE) {
        this.ST = ST;
        this.ID = ID;
        this.POSITION = POSITION;
        this.STATE = STATE;
        this.ROTATE = ROTATE;
    }

    [PrimaryKey, AutoIncrement]
	public int ST { get; set; }

    public string ID { get; set; }
    
    public string POSITION { get; set; }

    public int STATE { get; set; }

    public int ROTATE { get; set; }

}
