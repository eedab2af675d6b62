/*
 * Splits rewards into money and other items and opens one panel for them. All money entries are
 * merged into the first MoneyItem, which is modified in place. Both kinds together open the mixed
 * panel, either kind alone opens its own panel, and an empty list returns null without showing
 * anything.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelObtain
{
    public static Coroutine Show(List<IResourceItem> items)
    {
        MoneyItem moneyItem = null;
        var otherItems = new List<IResourceItem>();

        foreach (var item in items)
        {
            if (item.ResourceType == ResourceItemType.Money)
            {
                if (moneyItem != null)
                {
                    moneyItem.Merge(item);
                }
                else
                {
                    // Every Money entry must be a MoneyItem, or this cast throws.
                    moneyItem = (MoneyItem)item;
                }

                continue;
            }

            otherItems.Add(item);
        }

        if (moneyItem != null && otherItems.Count > 0)
        {
            var controller = new PanelObtainMixedItemControl(moneyItem, otherItems);
            return controller.Create().Show();
        }
        else if (moneyItem != null)
        {
            var controller = new PanelObtainMoneyControl(moneyItem);
            return controller.Create().Show();
        }
        else if (otherItems.Count > 0)
        {
            var controller = new PanelObtainItemControl(otherItems);
            return controller.Create().Show();
        }

        return null;
    }
}
