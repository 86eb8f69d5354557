/*
 * An animal shelter on the map that can be dragged, bought and tapped. Awake loads the SHELTER
 * definition for ID. Init restores a saved record at a position and runs the drag-end path, which
 * calls Build when ConfirmTimeStart allows it. Build either moves an existing shelter or charges
 * gold and creates a new record. Tapping opens the feed shop for the shelter's animals.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Shelter : Drag, IBuildable
{
    public string ID;
    public GameObject animal;
    public GameObject border;
    public GameObject pointUI;
    public Transform[] point;
    private SHELTER shelter;
    [HideInInspector]
    public INGAMESHELTER ingameshelter;
    private DataManager dataManager;

    public void Init(INGAMESHELTER _ingameshelter, Vector3 pos)
    {
        ingameshelter = _ingameshelter;
        transform.position = pos;
        // Invoke looks the method up by name, so ChangedLayer must keep exactly that name.
        Invoke("ChangedLayer", 0.6f);
        OnDragEnd();
    }

    void Awake()
    {
        dataManager = GenericSingletonClass<DataManager>.Instance;
        shelter = dataManager.GetShelter(ID);
    }

    public override void BeginDrag()
    {
        base.BeginDrag();
    }

    public override void OnDrag()
    {
        border.SetActive(false);
        animal.SetActive(false);
        base.OnDrag();
    }

    public override void OnDragEnd()
    {
        if (ConfirmTimeStart())
        {
            GetComponent<IBuildable>().Build();
        }
        base.OnDragEnd();
        // Shows the animals and border again, which OnDrag hid.
        animal.SetActive(true);
        border.SetActive(true);
    }

    public void Build()
    {
        // A non-null record means the shelter already exists. Moving it only rewrites its stored
        // position as the Vector3 string and has each Animal child update its position; no gold is
        // charged.
        if (ingameshelter != null)
        {
            Debug.Log("Update vị trí mới thành công");
            ingameshelter = dataManager.UpdateBarnPosition(ingameshelter, transform.position.ToString());
            for (int i = 0; i < animal.transform.childCount; i++)
            {
                Animal ani = animal.transform.GetChild(i).GetComponent<Animal>();
                ani.UpdatePositionNew();
            }
            return;
        }
            
        SHELTER shelter = dataManager.GetShelter(ID);
        // If UpdateGold refuses to deduct Price, the unpaid shelter object is destroyed and no
        // record is created.
        if (!GenericSingletonClass<GameManager>.Instance.UpdateGold(-shelter.Price))
        {
            Destroy(this.gameObject);
            return;
        };
        // A successful purchase adds one unit of the shelter ID to central storage and creates a
        // record with zero animals.
        dataManager.UpdateCenterStorage(shelter.ID, 1);
        Debug.Log("Xây thành công barn");
        ingameshelter = dataManager.CreateShelter(ID, transform.position.ToString(), 0);
    }

    public void Seed(string ID)
    {
        
    }

    public void HarvestField()
    {
        
    }
    public void MouseUp()
    {

        if (GenericSingletonClass<CameraController>.Instance.CheckCamera() || GenericSingletonClass<CameraController>.Instance.GetSpeed())
        {
            return;
        }

        GenericSingletonClass<CameraController>.Instance.MoveTarget(this.transform.position, DistanceX, DistanceY);
        StartCoroutine(Touch());

        // The first child Animal sets the feed-shop type and the sound. An empty shelter gets only
        // the camera move and Touch.
        if (animal.transform.childCount > 0)
        {
            Animal firstAnimal = animal.transform.GetChild(0).GetComponent<Animal>();
            
            GenericSingletonClass<ShopController>.Instance.ShowShopFeed(pointUI.transform.position, firstAnimal.animal, GetAllAnimalInShel());
            GenericSingletonClass<SFXManager>.Instance.PlaySoundAnimal(firstAnimal.animal.ID);
        }
    }
    public List<Animal> GetAllAnimalInShel()
    {
        return animal.GetComponentsInChildren<Animal>().ToList();
    }
    public bool IsCheckNumberAnimalInBarn()
    {
        bool hasRoom = false;
        // Needs ingameshelter to be set. There is room only while the stored count is strictly
        // below AnimalMax, so 4 of 5 gives true and 5 of 5 gives false.
        int AnimalCurrent = ingameshelter.NUMBERANIMAL;
        int AnimalMax = shelter.AnimalMax;
        if (AnimalCurrent < AnimalMax)
        {
            hasRoom = true;
        }
        return hasRoom;
    }
    public bool CheckIDAnimalAndIDShelter(string IDAnimal)
    {

        
        // Each listed shelter ID accepts only its matching animal; a shelter ID not listed accepts
        // any animal.
        if (ID == Constant.IDChickenCoop && IDAnimal != Constant.IDChicken) return false;
        if (ID == Constant.IDCowPasture && IDAnimal != Constant.IDCow) return false;
        if (ID == Constant.IDPigPen && IDAnimal != Constant.IDPig) return false;
        if (ID == Constant.IDSheepPasture && IDAnimal != Constant.IDSheep) return false;
        if (ID == Constant.IDCGoat && IDAnimal != Constant.IDGoat) return false;
        if (ID == Constant.IDDogHouse && IDAnimal != Constant.IDDog) return false;
        if (ID == Constant.IDCatHouse && IDAnimal != Constant.IDCat) return false;
        return true;
    }

    public Vector3 SetPositionStartAnimal()
    {
        // With int bounds, Random.Range excludes the upper bound, so any point index can be
        // picked.
        int tmp = Random.Range(0, point.Length);
        return this.point[tmp].position;
    }

    public void ReciveAnimal()
    {
        // Stores the count plus one and keeps the record that DataManager returns.
        ingameshelter = dataManager.UpdateBarnNumberAnimal(ingameshelter, ingameshelter.NUMBERANIMAL +1);
    }


}
