/*
 * Plain data holders for the game's shop items, missions and their enemy waves, characters,
 * skills, quests, achievements and gifts, with no methods of their own. Missions hold lists of
 * waves, and the two wrapper classes hold lists of shop items and of one character's items. Some
 * classes carry [Serializable] and some do not, so only the marked ones can be stored by
 * serializers that need the attribute. Any rule linking one field to another is kept by the code
 * that fills these objects.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Story
{
    /// <summary>
    /// Without an initializer this list stays null until it is assigned, unlike the lists further
    /// down that start empty.
    /// </summary>
    public List<UnityEngine.UI.Image> images;
}

public class DailyQuest
{
    public int current;
    public int done;
    public int diamondreward;
    public int levelunlock;
    public int total;
    public string des;
    public int index;
}

public class ItemInShop
{
    /// <summary>
    /// These stat lists start empty rather than null, so callers can Add or read Count straight
    /// away.
    /// </summary>
    public List<int> damages = new List<int>();
    public List<int> crithits = new List<int>();
    public List<int> critrates = new List<int>();
    public List<int> hps = new List<int>();
    public int rare;
    public int coinprice;
    public int diamondprice;
    public int raidprice;
    public int speed;
    public int levelunlock;
    public int type;
    public int indexSprite;

    public string name;

}


public class AllItemInShop
{
    public List<ItemInShop> alliteminShops = new List<ItemInShop>();
}

[Serializable]
public class Wave
{
    /// <summary>
    /// A wave is kept as separate lists, not one list of unit objects, and nothing here keeps their
    /// lengths equal.
    /// </summary>
    public List<int> nameUnit = new List<int>();
    public List<int> numberUnit = new List<int>();
    public List<LevelUnit> levelUnit = new List<LevelUnit>();
    public int totalkill;
}

public class LevelUnit
{
    public List<int> leveleachUnit = new List<int>();
}


[Serializable]
public class Mission
{
    public List<Wave> waves = new List<Wave>();
    public List<int> itemsupport = new List<int>();
    public List<int> numbereachitem = new List<int>();
    public List<string> nameitem = new List<string>();
    public int unlock;
    public int first;
    public int coinreward;
    public int diamondreward;
    public int levelminiboss;
    public int index;
    public int miniboss;
    public int rareweapon;
    public int rarearmor;
    public int rarejewelry;
}

[Serializable]
public class EnemyInfo
{
    public string name;
    public int type;
    public int HP;
    public int damage;
    public int level;
    public float exp;
}

[Serializable]
public class Archivment
{
    public string name;
    public string des;
    public int total;
    public int numbercurrent;
    public int numberget;
    public string namereward;
    public int done;
}

[Serializable]
public class DailyGift
{
    public string namereward;
    public int numberreward;
    public int done;
}


[Serializable]
public class Item
{
    public string name;

    /// <summary>
    /// Starting at -1 rather than 0 lets a new Item be told apart from one given type 0.
    /// </summary>
    public int type = -1;

    public int effect;

    public int pricesell;

    public int indexSprite;


    public int combo;
    public int level;

    public double damage;
    public double crithit;
    public double critrate;
    /// <summary>
    /// Twelve slots are made when the object is built, so valid indexes are 0 to 11 and a larger
    /// one throws IndexOutOfRangeException.
    /// </summary>
    public int[] priceUpgrade = new int[12];
    public double HP;
    public int speed;

    public int number;
    public int rare;

}

[Serializable]
public class ItemSprite
{
    /// <summary>
    /// Like Story.images, this list is null until it is assigned.
    /// </summary>
    public List<UnityEngine.Sprite> itemSprite;
}

public class ListItemEachChar
{
    public List<Item> itemSelectedChar = new List<Item>();
}

[Serializable]
public class CharInfo
{
    public string name;
    public string des;
    public int levelunlock;
    public int unlock;
    public int level;
    public double exp;
    public double totalExp;
    public int diamondprice;
    public int coinprice;
    public double damage;
    public double hp;
    public double crithit;
    public double critrate;

    public double speed;
}

[Serializable]
public class SkillSupport
{
    public string name;
    public string des;
    public int levelunlock;
    public int price;
    public int buy;

}

[Serializable]
public class ActiveSKill
{
    public string name;
    public string des;
    public int levelunlock;
    public int level;

}
