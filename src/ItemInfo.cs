/*
 * Describes one bag item by name, type and sprite; the name-only constructor leaves m_Sprite null,
 * and the type defaults to Normal.
 */
using UnityEngine;

public class ItemInfo
{
    public string m_ItemName;
    public ItemType m_ItemType;
    public Sprite m_Sprite;

    public ItemInfo(string Name, ItemType ItemType = ItemType.Normal)
    {
        m_ItemName = Name;
        m_ItemType = ItemType;
    }

    public ItemInfo(string Name, Sprite Sprite, ItemType ItemType = ItemType.Normal)
    {
        m_ItemName = Name;
        m_Sprite = Sprite;
        m_ItemType = ItemType;
    }
}
