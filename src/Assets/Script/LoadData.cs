/*
 * Builds the scene from saved data on Start. For each kind of record the data manager returns, it
 * instantiates the prefab that Constant.GetItem finds by category and ID, then passes the record
 * to the new object's Init. Animals are loaded per shelter and parented under it. NPCs and map
 * objects are not instantiated; they are matched by index to existing children and scene objects.
 * StringToVector3 turns the stored position strings into vectors.
 */
using UnityEngine;

public class LoadData : MonoBehaviour
{
    public GameObject parenNPC;
    public GameObject[] ls_MapObject;

    private void Start()
    {
        LoadField();
        LoadShelter();
        LoadPoduction();
        LoadTreeAndBush();
        LoadNPC();
        LoadDataTreeDeco();
        LoadMapObject();
    }

    public void LoadField()
    {
        foreach (var item in DataManager.Instance.GetDataField())
        {
            // Every field uses the Shelter category with the fixed ID "M0", not the record's ID.
            GameObject tmp = Instantiate(Constant.GetItem(NameItemResources.Shelter.ToString(), "M0")) as GameObject;
            Field field = tmp.GetComponent<Field>();
            field.Init(item, StringToVector3(item.POSITION));
        }
    }

    public void LoadShelter()
    {
        foreach (var item in DataManager.Instance.GetDataShelter())
        {
            GameObject tmp = Instantiate(Constant.GetItem(NameItemResources.Shelter.ToString(), item.ID)) as GameObject;
            Shelter shelter = tmp.GetComponent<Shelter>();
            // An instance without a Shelter component stays in the scene without Init and gets no
            // animals.
            if (shelter!=null)
            {
                shelter.Init(item, StringToVector3(item.POSITION));
                // item.ST selects which animal records belong to this shelter.
                LoadAnimal(shelter, item.ST);
            }
        }
    }

    public void LoadAnimal(Shelter shelter, int STS)
    {
        foreach (var item in DataManager.Instance.GetDataAnimal(STS))
        {
            GameObject tmp = Instantiate(Constant.GetItem(NameItemResources.Animal.ToString(), item.ID)) as GameObject;
            tmp.transform.SetParent(shelter.animal.transform);
            Animal animal = tmp.GetComponent<Animal>();
            animal.Init(shelter, item, StringToVector3(item.POSITION));
        }
    }

    public void LoadPoduction()
    {
        foreach (var item in DataManager.Instance.GetProduction())
        {
            GameObject tmp = Instantiate(Constant.GetItem(NameItemResources.Machine.ToString(), item.ID)) as GameObject;
            Production production = tmp.GetComponent<Production>();
            production.Init(item);
        }
    }

    public void LoadTreeAndBush()
    {
        foreach (var item in DataManager.Instance.GetAllTreeandBush())
        {
            GameObject tmp = Instantiate(Constant.GetItem(NameItemResources.TreeAndBush.ToString(), item.ID)) as GameObject;
            TreeAndBush treeandbush = tmp.GetComponent<TreeAndBush>();
            treeandbush.Init(item);
        }
    }

    public void LoadMapObject()
    {
        var list = DataManager.Instance.ListAllObject();
        for (int i = 0; i < ls_MapObject.Length; i++)
        {
            ItemMapObject itemMap = ls_MapObject[i].GetComponent<ItemMapObject>();
            // Pairs scene objects with records by index. An object is initialised only when its ID
            // matches the record at the same index, and the list needs at least as many entries as
            // ls_MapObject.
            if (itemMap.ID == list[i].ID)
            {
                itemMap.Init(list[i]);
            }
        }
    }

    public void LoadNPC()
    {
        var list = DataManager.Instance.GetAllNPC();
        for (int i = 0; i < list.Count; i++)
        {
            // NPC i uses child i of parenNPC, so parenNPC needs at least as many children as there
            // are saved NPCs.
            parenNPC.transform.GetChild(i).GetComponent<PersonNPC>().Init(list[i], list[i].POSITION);
        }
    }

    public void LoadDataTreeDeco()
    {
        var treeDecos = DataManager.Instance.GetAllTreeDeco();
        for (int i = 0; i < treeDecos.Count; i++)
        {
            GameObject tmp = Instantiate(Constant.GetItem(NameItemResources.TreeDeco.ToString(), treeDecos[i].ID)) as GameObject;
            TreeDeco treeDeco = tmp.GetComponent<TreeDeco>();
            treeDeco.Init(treeDecos[i]);
        }
    }

    public static Vector3 StringToVector3(string sVector)
    {
        // Remove the parentheses
        if (sVector.StartsWith("(") && sVector.EndsWith(")"))
        {
            // "(1.5, 2, 0)" becomes "1.5, 2, 0"; a string missing either parenthesis is split as
            // it stands.
            sVector = sVector.Substring(1, sVector.Length - 2);
        }

        // split the items
        string[] sArray = sVector.Split(',');

        // store as a Vector3
        Vector3 result = new Vector3(
            float.Parse(sArray[0], System.Globalization.CultureInfo.InvariantCulture),
            float.Parse(sArray[1], System.Globalization.CultureInfo.InvariantCulture),
            float.Parse(sArray[2], System.Globalization.CultureInfo.InvariantCulture));

        // Invariant culture makes the dot the decimal separator on every device locale.
        // float.Parse accepts the spaces left by the split, and fewer than three parts throws.
        return result;
    }
}
