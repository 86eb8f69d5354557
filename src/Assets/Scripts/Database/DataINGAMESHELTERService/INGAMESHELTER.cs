/*
 * SQLite4Unity3d row type whose constructor fills ID, POSITION and NUMBERANIMAL, leaving ST for
 * SQLite to number on insert.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class INGAMESHELTER {

	public INGAMESHELTER () {}
    
    public INGAMESHELTER (string ID, string POSITION, int NUMBERANIMAL) {
        this.ID = ID;
        this.POSITION = POSITION;
        this.NUMBERANIMAL = NUMBERANIMAL;
    }

    [PrimaryKey, AutoIncrement]
	public int ST { get; set; }

    public string ID { get; set; }

	public string POSITION { get; set; }

	public int NUMBERANIMAL { get; set; }
}
