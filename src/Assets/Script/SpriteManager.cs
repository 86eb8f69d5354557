/*
 * Looks up crop visuals by crop ID from the Configuration singleton. The two-argument constructor
 * takes the sprite at index state from that crop's own sprite array; the one-argument constructor
 * takes a Spine skeleton asset from SkeletonDataCrop. Each instance sets only one of the two
 * fields, and an ID missing from the switch leaves both null. Both switches list the same fourteen
 * IDs.
 */
using Spine.Unity;
using UnityEngine;

public class SpriteManager
{
    public Sprite sprite;
    public SkeletonDataAsset skeletondataasset;
    /// <summary>
    /// state indexes the crop's array directly, so it must be below that array's length or the
    /// lookup throws.
    /// </summary>
    public SpriteManager(string ID, int state)
    {
        switch (ID)
        {
            // Matching is exact and case-sensitive; any other string skips every case.
            case "FC1":
                this.sprite = GenericSingletonClass<Configuration>.Instance.sprite_state_wheat[state];
                break;

            case "FC2":
                this.sprite = GenericSingletonClass<Configuration>.Instance.sprite_state_corn[state];
                break;

            case "FC3":
                this.sprite = GenericSingletonClass<Configuration>.Instance.sprite_state_soybean[state];
                break;

            case "FC4":
                this.sprite = GenericSingletonClass<Configuration>.Instance.sprite_state_sugarcane[state];
                break;

            case "FC5":
                this.sprite = GenericSingletonClass<Configuration>.Instance.sprite_state_carrot[state];
                break;

            case "FC6":
                this.sprite = GenericSingletonClass<Configuration>.Instance.sprite_state_indigo[state];
                break;

            case "FC8":
                this.sprite = GenericSingletonClass<Configuration>.Instance.sprite_state_pumkin[state];
                break;

            case "FC9":
                this.sprite = GenericSingletonClass<Configuration>.Instance.sprite_state_cottom[state];
                break;

            case "FC12":
                this.sprite = GenericSingletonClass<Configuration>.Instance.sprite_state_chili[state];
                break;

            case "FC14":
                this.sprite = GenericSingletonClass<Configuration>.Instance.sprite_state_tomato[state];
                break;

            case "FC15":
                this.sprite = GenericSingletonClass<Configuration>.Instance.sprite_state_strawberry[state];
                break;

            case "FC16":
                this.sprite = GenericSingletonClass<Configuration>.Instance.sprite_state_patato[state];
                break;

            case "FC19":
                this.sprite = GenericSingletonClass<Configuration>.Instance.sprite_state_rice[state];
                break;

            case "FC21":
                this.sprite = GenericSingletonClass<Configuration>.Instance.sprite_state_lettuce[state];
                break;
        }
    }

    /// <summary>
    /// The number after "FC" is the index, so "FC12" reads SkeletonDataCrop[12]. The array needs at
    /// least 22 entries, and indices with no listed ID, such as 0 and 7, are never read here.
    /// </summary>
    public SpriteManager(string ID)
    {
        switch (ID)
        {
            case "FC1":
                this.skeletondataasset = GenericSingletonClass<Configuration>.Instance.SkeletonDataCrop[1];
                break;

            case "FC2":
                this.skeletondataasset = GenericSingletonClass<Configuration>.Instance.SkeletonDataCrop[2];
                break;

            case "FC3":
                this.skeletondataasset = GenericSingletonClass<Configuration>.Instance.SkeletonDataCrop[3];
                break;

            case "FC4":
                this.skeletondataasset = GenericSingletonClass<Configuration>.Instance.SkeletonDataCrop[4];
                break;

            case "FC5":
                this.skeletondataasset = GenericSingletonClass<Configuration>.Instance.SkeletonDataCrop[5];
                break;

            case "FC6":
                this.skeletondataasset = GenericSingletonClass<Configuration>.Instance.SkeletonDataCrop[6];
                break;

            case "FC8":
                this.skeletondataasset = GenericSingletonClass<Configuration>.Instance.SkeletonDataCrop[8];
                break;

            case "FC9":
                this.skeletondataasset = GenericSingletonClass<Configuration>.Instance.SkeletonDataCrop[9];
                break;

            case "FC12":
                this.skeletondataasset = GenericSingletonClass<Configuration>.Instance.SkeletonDataCrop[12];
                break;

            case "FC14":
                this.skeletondataasset = GenericSingletonClass<Configuration>.Instance.SkeletonDataCrop[14];
                break;

            case "FC15":
                this.skeletondataasset = GenericSingletonClass<Configuration>.Instance.SkeletonDataCrop[15];
                break;

            case "FC16":
                this.skeletondataasset = GenericSingletonClass<Configuration>.Instance.SkeletonDataCrop[16];
                break;

            case "FC19":
                this.skeletondataasset = GenericSingletonClass<Configuration>.Instance.SkeletonDataCrop[19];
                break;

            case "FC21":
                this.skeletondataasset = GenericSingletonClass<Configuration>.Instance.SkeletonDataCrop[21];
                break;
        }
    }
}
