/*
 * A singleton with no logic, holding the dragged object, lists of current and harvest objects and
 * a selected CENTERSTORAGE.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopManager : GenericSingletonClass<ShopManager>
{
    [Header("Field")]
    public object ObjectDragCurrent;
    public List<object> Ls_Object_current = new List<object>();
    public List<object> Ls_Object_harvest_current = new List<object>();
  
    public CENTERSTORAGE CenterStorageObjectCurrent;
}
