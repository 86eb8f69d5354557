/*
 * Places a saved map object from its record, applying the stored position and a horizontal scale
 * factor. Position changes and flips are saved through the data manager under this object's ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemMapObject : MonoBehaviour,  IRotate
{
    public Drag drag;
    MAPOBJECT mapobject;
    public string ID;

    public void Init(MAPOBJECT _mapobject)
    {
        mapobject = _mapobject;
        transform.position = LoadData.StringToVector3(mapobject.POSITION);
        // ROTATE multiplies the x scale, so a value of -1 mirrors the object and 1 leaves it as it
        // is.
        transform.localScale = new Vector2(transform.localScale.x * mapobject.ROTATE, transform.localScale.y);
        drag.ChangedLayer();
    }

    public void UPdatePositionObject(Vector3 pos)
    {
        DataManager.Instance.UpdatePositionObject(ID, pos);
    }

    public void Rotate()
    {
        transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);
        // The record returned by UpdateMapObject replaces the local one, so later flips pass the
        // updated record.
        mapobject = DataManager.Instance.UpdateMapObject(mapobject);
    }
}
