/*
 * SQLite4Unity3d row type for SUPPLIES: auto-increment ST, text columns ID, NAME and ABILITY, and
 * integer GEM and RECEIVEDGOLD.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class SUPPLIES {

	public SUPPLIES () {}

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

    public string ID { get; set; }
    
	public string NAME { get; set; }

	public string ABILITY { get; set; }

    public int GEM { get; set; }

    public int RECEIVEDGOLD { get; set; }
}
