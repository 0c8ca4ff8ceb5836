// The MainMenu scene (build index 0), built in code in place of the scene file: its objects,
// their components and the inspector values the jobs need. Art is blank sprites named as the
// code looks them up.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    static partial class MainMenu
    {
        /// <summary>
        /// The order of Kinds sets each item type's index in itemSprites, from Fist at 0 to
        /// Necklace at 6. The coin list then lands at 7, Scroll at 8 and Gem at 9.
        /// </summary>
        static readonly string[] Kinds = { "Fist", "Spear", "Sword", "Hammer", "DB", "Armor", "Necklace" };
        /// <summary>
        /// The order of Heroes sets each hero's index in activeSkillSps, in specialSps and among
        /// the Chars children that Models builds.
        /// </summary>
        static readonly string[] Heroes = { "DragonFist", "SilverThunder", "LadyOfDeath", "ShadowBlade", "IronMonk" };

        public static void Build()
        {
            Data(Ui.Add<WaveController>("WaveController", null));
            SoundController sound = Ui.Add<SoundController>("SoundController", null);
            // The click clip and the AudioSource that plays it are wired here, as inspector values
            // would be.
            sound.au = sound.gameObject.AddComponent<AudioSource>();
            sound.soundbuttonclick = new AudioClip("buttonclick");
            Ui.Add<SaveAllData>("SaveAllData", null);

            GameObject menu = Ui.Obj("Menu", null);
            MenuController mc = menu.AddComponent<MenuController>();
            mc.coinText = Ui.Label("Coin", menu);
            mc.diamondText = Ui.Label("Diamond", menu);
            mc.nameCharText = Ui.Label("Hero", menu);
            mc.charDisplays = Models(Ui.Obj("Chars", menu));
            // The three badge labels start inactive and hold "!". They are passed to mc as their
            // GameObjects.
            mc.warningArchivment = Ui.Label("AchievementBadge", menu, "!", false).gameObject;
            mc.warningDailyQuest = Ui.Label("DailyQuestBadge", menu, "!", false).gameObject;
            mc.warningDailygift = Ui.Label("DailyGiftBadge", menu, "!", false).gameObject;
            // The warning object is a root of its own, not a child of Menu, and it starts
            // inactive.
            mc.warningCanvas = Ui.Obj("Warning", null, false);
            mc.warningText = Ui.Label("Message", mc.warningCanvas);
            mc.videoUnitId = "menu-rewarded-video";
            Shop(menu, mc);
            Inventory(menu, mc);
            RaidShop(menu, mc);
            Packs(menu, mc);
            Daily(menu, mc);
            Map(menu, mc);
        }

        // WaveController's inspector values: the item, skill and support art and the price lists.
        internal static void Data(WaveController wc)
        {
            wc.itemSprites = new List<ItemSprite>();
            // Each type's names cross every NAMEITEM family with rarities 1 to 3, family by
            // family. For family "X" and type 2 this gives "X Sword1", "X Sword2", "X Sword3". A
            // sprite's position is therefore family index × 3 + rare − 1.
            for (int type = 0; type < Kinds.Length; type++)
                wc.itemSprites.Add(Art(DataString.NAMEITEM.SelectMany(family => new[] { 1, 2, 3 }.Select(rare => family + " " + Kinds[type] + rare))));
            wc.itemSprites.Add(Art(new[] { "Bronze", "Silver", "Gold" }));
            wc.itemSprites.Add(Art(new[] { "Scroll" }));
            wc.itemSprites.Add(Art(new[] { "Gem" }));
            // Each hero gets five skill sprites, "<hero> Skill1" through "<hero> Skill5", and the
            // heroes come in Heroes order.
            wc.activeSkillSps = Heroes.Select(h => Art(Enumerable.Range(1, 5).Select(i => h + " Skill" + i))).ToList();
            wc.specialSps = Heroes.Select(h => new Sprite(h + " Special")).ToList();
            // There are six support sprites, named SkillSupport0 to SkillSupport5.
            wc.skillSps = Enumerable.Range(0, 6).Select(i => new Sprite("SkillSupport" + i)).ToList();
            wc.selectSp = new Sprite("Select");
            wc.selectedSp = new Sprite("Selected");
            // The weapon/armor list and the necklace list each hold twelve prices. The active
            // skill list holds three.
            wc.priceUpgradeWeaponArmor = new List<int> { 100, 150, 200, 300, 400, 500, 700, 900, 1200, 1500, 2000, 2500 };
            wc.priceUpgradeNecklace = new List<int> { 80, 120, 160, 240, 320, 400, 560, 720, 960, 1200, 1600, 2000 };
            wc.priceUpgardeActiveSkill = new List<int> { 500, 1000, 1500 };
        }

        // The heroes as the menu shows them: each its model, then (child 1) the glow of a rare weapon.
        static List<GameObject> Models(GameObject parent)
        {
            // Each hero gets one child under Chars, in Heroes order, and the resulting list
            // becomes charDisplays.
            List<GameObject> heroes = Heroes.Select(h => Ui.Obj(h, parent)).ToList();
            foreach (GameObject hero in heroes)
            {
                // Model is added first so that it is child 0, which leaves WeaponGlow as child 1.
                Ui.Obj("Model", hero);
                Ui.Obj("WeaponGlow", hero, false);
            }
            return heroes;
        }

        static ItemSprite Art(IEnumerable<string> names)
        {
            // Each name becomes one Sprite, kept in the order the names come.
            return new ItemSprite { itemSprite = names.Select(n => new Sprite(n)).ToList() };
        }
    }
}
