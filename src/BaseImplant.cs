/*
 * Sets up implant items. Init fills in the type, icon and name, then the base Init stores level
 * and grade. AssignProperty initialises each added property with that grade.
 */
using UnityEngine;

[System.Serializable]
public class BaseImplant : InventoryItem
{

    public override void Init(int iLevel, int grade)
    {
        _itemType = ItemType.IMPLANT;
        _resourceModel = string.Empty;
        _resourceIcon = "implant";
        _name = "Implant";

        base.Init(iLevel, grade);
    }

    public override void AssignProperty(ItemProperty property)
    {
        property.Init(_grade);
        _properties.Add(property);
    }

}
