/*
 * A storage slot that shows a detail popup while pressed and hides it on release. On press it
 * looks ID up as a crop, then a good, then a product, then supplies. The first match gives the
 * popup title, description text and duration; if nothing matches, no popup is shown.
 */
using UnityEngine;
using UnityEngine.EventSystems;



public class ItemStorage : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public string ID;

    public void SetID(string id)
    {
        this.ID = id;
    }
    private string CovertTime(int time)
    {
        string nameday = GenericSingletonClass<DataManager>.Instance.GetContent(43);
        string namehours = GenericSingletonClass<DataManager>.Instance.GetContent(44);
        string nameminutes = GenericSingletonClass<DataManager>.Instance.GetContent(45);
        string timeStr = string.Empty;
        // Splits minutes into days, hours and minutes: 1565 gives 1 day, 2 hours, 5 minutes. Units
        // above the largest nonzero one are dropped, but lower zeros are kept, so 60 shows as 1
        // hour 0 minutes.
        int day = time / (24 * 60);
        int hours = (time - (day * 24 * 60)) / 60;
        int minutes = time - (day * 24 * 60) - (hours * 60);
        if (day != 0) timeStr = day + " " + nameday + " " + hours + " " + namehours + " " + minutes + " " + nameminutes;
        else if (hours != 0) timeStr = hours + " " + namehours + " " + minutes + " " + nameminutes;
        else
        {
            timeStr = minutes + " " + nameminutes;
        }
        return timeStr;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        CROP crop = GenericSingletonClass<DataManager>.Instance.GetCrop(ID);
        if (crop != null)
        {
            string timedetail = CovertTime(crop.Duration);

            // A crop's Duration goes both into the text, formatted, and into the dialog as the raw
            // number.
            GenericSingletonClass<StorageMananger>.Instance.ShowDialogdetail(crop.Name, GenericSingletonClass<DataManager>.Instance.GetContent(48) + " " + timedetail, crop.Duration, transform.position);

        }
        else
        {
            GOOD good = GenericSingletonClass<DataManager>.Instance.GetGood(ID);
            if (good != null)
            {
                // For a good, the name and duration come from the ANIMAL that GetAnimalGood
                // returns, not from the good itself.
                ANIMAL animal = GenericSingletonClass<DataManager>.Instance.GetAnimalGood(good.ID);
                GenericSingletonClass<StorageMananger>.Instance.ShowDialogdetail(animal.Name, GenericSingletonClass<DataManager>.Instance.GetContent(50) + " " + animal.Name, animal.Duration, transform.position);
            }
            else
            {
                PRODUCT product = GenericSingletonClass<DataManager>.Instance.GetProductByID(ID);
                if (product != null)
                {
                    // A product shows the name of the PRODUCTION whose ID is the product's IDP.
                    PRODUCTION production = GenericSingletonClass<DataManager>.Instance.GetProduction(product.IDP);
                    GenericSingletonClass<StorageMananger>.Instance.ShowDialogdetail(product.Name, GenericSingletonClass<DataManager>.Instance.GetContent(49) + " " + production.Name, product.Duration, transform.position);
                }
                else
                {
                    SUPPLIES supplies =GenericSingletonClass<DataManager>.Instance.GetSupplies(ID);
                    if (supplies != null)
                    {
                        // Supplies show their ABILITY text with a duration of zero.
                        GenericSingletonClass<StorageMananger>.Instance.ShowDialogdetail(supplies.NAME,supplies.ABILITY,0,transform.position);
                    }
                }
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Release closes the dialog whichever branch opened it.
        GenericSingletonClass<StorageMananger>.Instance.DisableDialog();
    }

}
