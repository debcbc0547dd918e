/*
 * Rolls what a killed enemy drops and credits it straight to the player's inventory. RandomDrop
 * first raises the item level for bosses and the Satan case, then pays gold and may add a potion.
 * For other drops it gates item loot behind a 15% roll. The item comes from one of three tiered
 * tables: base gear, uniques or implants. The roll range grows with item level, and a roll past
 * the end of a table wraps around and raises a quality multiplier that is passed to Init. Magic
 * affixes and skills are ItemProperty objects chosen by further rolls and attached through
 * AssignProperty.
 */
using UnityEngine;

public class LootRandomizer {
    private const float LOOT_PERCENT_CHANCE = 0.15f;
    private const float MAGIC_PERCENT_CHANCE = 0.2f;
    private const float UNIQUE_PERCENT_CHANCE = 0.06f;
    private const float IMPLANT_PERCENT_CHANCE = 0.1f;
    private const float GOLD_PERCENT_CHANCE = 0.2f;
    private const float IMPLANT_SKILL_CHANCE = 0.2f;
    private const float POTION_PERCENT_CHANCE = 0f;
                     
    public static void RandomDrop(int iLevel, bool isBoss = false, bool isSatan = false)
    {
        // Satan adds 30 to 60% of the item level and a boss adds 15 to 30%, truncated. Example: a
        // boss at level 10 rolling 0.2 becomes level 12.
        if (isSatan)
            iLevel += (int)(iLevel * Random.Range(0.3f, 0.6f));
        else if(isBoss)
            iLevel += (int)(iLevel * Random.Range(LOOT_PERCENT_CHANCE, 0.3f));

        // Bosses and the Satan case always pay gold; other drops pay gold with a 20% chance.
        if (isBoss || isSatan || Random.value < GOLD_PERCENT_CHANCE)
        {
            // Integer Random.Range excludes its maximum, so the base is 1 or 2 gold. That becomes
            // 2 or 4 for a boss and 3 or 6 for Satan.
            int goldDrop = Random.Range(1, 3);

            if (isSatan)
                goldDrop *= 3;
            else if(isBoss)
                goldDrop *= 2;

            PlayerData.Instance.Inventory.Gold += goldDrop;
        }

        // POTION_PERCENT_CHANCE is 0 and Random.value is never below 0, so this adds no potion.
        if (isBoss == false && Random.value < POTION_PERCENT_CHANCE)
            PlayerData.Instance.Inventory.HealthPotions++;

        // 15% chance of dropping loot below this, unless it's a boss.
        if (!isBoss && Random.value > LOOT_PERCENT_CHANCE)
            return;

        // Only isBoss skips the gate above, so a Satan drop with isBoss false is gated like a
        // normal one. The base item, including its magic affixes, is always rolled, even when the
        // rolls below replace it.
        InventoryItem item = GetRandomItem(iLevel, isBoss, isSatan);

        // Each check draws a fresh value. A unique replaces the item 6% of the time, and an
        // implant replaces it in 10% of the remaining 94%, about 9.4% overall.
        if (Random.value < UNIQUE_PERCENT_CHANCE)
        {
            item = GetRandomUniqueItem(iLevel);
        }
        else if (Random.value < IMPLANT_PERCENT_CHANCE)
        {
            item = GetRandomImplant(iLevel);
        }

        // With no free slot the item is lost after an announcement; the gold and potions above are
        // credited either way.
        if (PlayerData.Instance.Inventory.HasInventorySpace(1))
            PlayerData.Instance.Inventory.AddToInventory(item);
        else
            InGameUI.Instance.ShowAnnouncerText("No inventory space");
    }

    /// <summary>
    /// Picks one of six skills uniformly, since Random.Range(0, 6) yields 0 to 5, and initializes
    /// it at the given level.
    /// </summary>
    private static ItemProperty GetRandomSkill(int iLevel)
    {
        ItemProperty prop;

        switch(Random.Range(0, 6))
        {
            case 0:
                prop = new SkillBash();
                break;
            case 1:
                prop = new SkillSmash();
                break;
            case 2:
                prop = new SkillRage();
                break;
            case 3:
                prop = new SkillRockHard();
                break;
            case 4:
                prop = new SkillIntimidation();
                break;
            case 5:
                prop = new SkillHeal();
                break;
            default:
                prop = new SkillBash();
                break;
        }

        prop.Init(iLevel);
        return prop;
    }

    /// <summary>
    /// The roll range widens by 4 per item level, and rolls above 22 wrap and raise the multiplier.
    /// Level 10 rolls 0 to 43: a roll of 30 gives multiplier 1 + 30 / 22 = 2 and table index 30 %
    /// 22 = 8. A roll of exactly 22 does not wrap, so it takes the last entry with multiplier 1.
    /// </summary>
    private static InventoryItem GetRandomUniqueItem(int iLevel)
    {
        int maxRange = 22;
        int originalRoll = Random.Range(0, iLevel * 4 + 4);
        int multiplier = 0;

        if (originalRoll > maxRange)
        {
            multiplier = originalRoll / maxRange;
            originalRoll %= maxRange;
        }

        multiplier += 1;

        InventoryItem item;

        switch (originalRoll)
        {
            case 0:
                item = new ThermoSuit();
                break;
            case 1:
                item = new BiohazardSuit();
                break;
            case 2:
                item = new LivingHatchet();
                break;
            case 3:
                item = new CultistsBuckler();
                break;
            case 4:
                item = new PoisonedBodkin();
                break;
            case 5:
                item = new DevilsPitchfork();
                break;
            case 6:
                item = new ThingOfLife();
                break;
            case 7:
                item = new IncrediblyLightVest();
                break;
            case 8:
                item = new TitansDefense();
                break;
            case 9:
                item = new Fragmentor();
                break;
            case 10:
                item = new DarkTrident();
                break;
            case 11:
                item = new Trejo();
                break;
            case 12:
                item = new ChargedMail();
                break;
            case 13:
                item = new PrismaticWard();
                break;
            case 14:
                item = new FreshMeatCleaver();
                break;
            case 15:
                item = new Flux();
                break;
            case 16:
                item = new FlamingMachete();
                break;
            case 17:
                item = new Stabby();
                break;
            case 18:
                item = new CarnagePlate();
                break;
            case 19:
                item = new EttinsMeatCleaver();
                break;
            case 20:
                item = new HolyKnightsGuard();
                break;
            case 21:
                item = new FandangoReaper();
                break;
            case 22:
                item = new TheWard();
                break;
            default:
                item = new CarnagePlate();
                break;

        }

        item.Init(iLevel, multiplier);
        return item;
    }

    /// <summary>
    /// Here the roll only sets the multiplier, since every implant is a BaseImplant. Example: level
    /// 10 rolls 0 to 55, and a roll of 40 gives 1 + 40 / 32 = 2.
    /// </summary>
    private static InventoryItem GetRandomImplant(int iLevel)
    {
        int maxRange = 32;
        int originalRoll = Random.Range(0, iLevel * 5 + 6);
        int multiplier = 0;

        if (originalRoll > maxRange)
        {
            multiplier = originalRoll / maxRange;
            originalRoll %= maxRange;
        }

        multiplier += 1;
        InventoryItem item = new BaseImplant();
        item.Init(iLevel, multiplier);

        // 20% of implants carry a skill, initialized at the multiplier rather than the item level;
        // the rest get an affix. Either way, a 15% roll adds a second affix at half the multiplier
        // using integer division, so multiplier 1 gives level 0.
        if (Random.value < IMPLANT_SKILL_CHANCE)
        {
            item.AssignProperty(GetRandomSkill(multiplier));

            if (Random.value < 0.15)
            {
                // Random.value > 0.666 makes the affix the weapon kind about one time in three,
                // before the 15% flip inside GetRandomProperty.
                item.AssignProperty(GetRandomProperty(multiplier / 2, Random.value > 0.666));
            }
        }
        else
        {
            // Apply a magical affix
            item.AssignProperty(GetRandomProperty(multiplier, Random.value > 0.666));

            if (Random.value < 0.15)
            {
                item.AssignProperty(GetRandomProperty(multiplier / 2, Random.value > 0.666));
            }
        }

        // Every implant is flagged magic, whichever branch ran.
        item.IsMagic = true;
        return item;

    }

    /// <summary>
    /// Level 0 rolls 0 to 5 and so reaches only the first six entries; each item level adds five
    /// more slots. At level 6 the range is 0 to 35, and a roll of 35 wraps to index 1 with
    /// multiplier 2.
    /// </summary>
    private static InventoryItem GetRandomItem(int iLevel, bool isBoss = false, bool isSatan = false)
    {
        int maxRange = 34;
        int originalRoll = Random.Range(0, iLevel * 5 + 6);
        int multiplier = 0;

        if (originalRoll > maxRange)
        {
            multiplier =  originalRoll / maxRange;
            originalRoll %= maxRange;
        }


        multiplier += 1;

        InventoryItem item;

        switch (originalRoll)
        {
            case 0:
                item = new Shank();
                break;
            case 1:
                item = new Rags();
                break;
            case 2:
                item = new Blade();
                break;
            case 3:
                item = new Lid();
                break;
            case 4:
                item = new Chopper();
                break;
            case 5:
                item = new Pitchfork();
                break;
            case 6:
                item = new LeatherVest();
                break;
            case 7:
                item = new Buckler();
                break;
            case 8:
                item = new Bludgeon();
                break;
            case 9:
                item = new Bodkin();
                break;
            case 10:
                item = new StuddedLeather();
                break;
            case 11:
                item = new WoodenShield();
                break;
            case 12:
                item = new Slicer();
                break;
            case 13:
                item = new Cleaver();
                break;
            case 14:
                item = new Greataxe();
                break;
            case 15:
                item = new BandedMail();
                break;
            case 16:
                item = new TowerShield();
                break;
            case 17:
                item = new Chainmail();
                break;
            case 18:
                item = new Zweihander();
                break;
            case 19:
                item = new Poleaxe();
                break;
            case 20:
                item = new Plate();
                break;
            case 21:
                item = new Defender();
                break;
            case 22:
                item = new FlangedMace();
                break;
            case 23:
                item = new Voulge();
                break;
            case 24:
                item = new Cuirass();
                break;
            case 25:
                item = new Warscythe();
                break;
            case 26:
                item = new KiteShield();
                break;
            case 27:
                item = new WarlordsCleaver();
                break;
            case 28:
                item = new Waraxe();
                break;
            case 29:
                item = new GothicPlate();
                break;
            case 30:
                item = new Bloodletter();
                break;
            case 31:
                item = new ExecutionersSword();
                break;
            case 32:
                item = new Heater();
                break;
            case 33:
                item = new GrimNeedle();
                break;
            case 34:
                item = new HellforgedPlate();
                break;
			default:
				item = new Shank();
				break;
        }

        item.Init(iLevel, multiplier);

        // The affix family follows the item's type: weapons draw weapon affixes, and every other
        // item draws defensive ones.
        bool isWeapon = item.Type == InventoryItem.ItemType.WEAPON;

        // Boss and Satan drops are always magic; other drops are magic 20% of the time. The second
        // affix uses half the item level.
        if (isBoss || isSatan || Random.value < MAGIC_PERCENT_CHANCE)
        {
            // Apply a magical affix
            item.AssignProperty(GetRandomProperty(iLevel, isWeapon));

            if (Random.value < 0.15)
            {
                item.AssignProperty(GetRandomProperty(iLevel / 2, isWeapon));
            }

            item.IsMagic = true;
        }

        return item;
    }

    /// <summary>
    /// randomValue, 0 to 7, indexes one of two tables. The weapon table has no case 2 and the
    /// defensive table has no case 7, so those rolls fall to the default: PhysicalDamage or
    /// IncreasedHealth comes up 2 times in 8.
    /// </summary>
    private static ItemProperty GetRandomProperty(int iLevel, bool isWeapon = false)
    {
        ItemProperty prop;
        int randomValue = Random.Range(0, 8);
        // 15% of rolls swap the family, so a weapon can get a defensive affix and the reverse.
        isWeapon = Random.value < 0.15 ? !isWeapon : isWeapon;

        if (isWeapon)
        {
            switch (randomValue)
            {
                case 0:
                    prop = new PhysicalDamage();
                    break;
                case 1:
                    prop = new IncreasedAttackSpeed();
                    break;
                case 3:
                    prop = new FireDamage();
                    break;
                case 4:
                    prop = new OccultDamage();
                    break;
                case 5:
                    prop = new BioDamage();
                    break;
                case 6:
                    prop = new IncreasedLifeLeech();
                    break;
                case 7:
                    prop = new IncreasedHitChance();
                    break;
                default:
                    prop = new PhysicalDamage();
                    break;
            }
        }
        else
        {
            switch (randomValue)
            {
                case 0:
                    prop = new IncreasedHealth();
                    break;
                case 1:
                    prop = new ResistAll();
                    break;
                case 2:
                    prop = new ResistBio();
                    break;
                case 3:
                    prop = new ResistOccult();
                    break;
                case 4:
                    prop = new ResistFire();
                    break;
                case 5:
                    prop = new ResistPhysical();
                    break;
                case 6:
                    prop = new IncreasedRegeneration();
                    break;
                default:
                    prop = new IncreasedHealth();
                    break;
            }
        }

        prop.Init(iLevel);
        return prop;
    }
}
