/*
 * Rolls a random loot pickup and shows how it compares with the player's equipped gear. Start
 * finds the shared item-info UI by object name, rolls depth bonuses from ScoreKeeper.level, parses
 * the NameGeneration text into four word lists and sets itemType from the kind flags. It then runs
 * generateName, generateStats and, for bonus upgrades, GenerateBonusPrice, in that order. The
 * trigger callbacks switch the shared canvas on and off and set playerInTrigger. Update reads that
 * flag each frame, recomputes stat differences against the matching PlayerMovement slot, and
 * colours and fills the panel. Destroying a boss power hands off to a separate how-to canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Spawns as a loot pickup. On Start it rolls a name and stats for its rarity, slot and dungeon
/// depth. While the player overlaps its trigger, it fills the shared item-info UI with a comparison
/// against the player's equipped gear.
/// </summary>
public class itemGenerator : MonoBehaviour
{

    /// <summary>
    /// Every UI reference from here through gearIcon is overwritten in Start by GameObject.Find, so
    /// any Inspector assignment is replaced at runtime. All pickups in the scene share these
    /// objects, which is why one pickup's trigger callbacks can hide what another one showed.
    /// </summary>
    public GameObject itemInfoCanvas;
    public GameObject itemInfoPanel;
    public Image accessoryInfoPanel;
    public Image arrowUp;
    public Image arrowDown;
    public Image armorIcon;
    public Image weaponIcon;
    public Image helmetIcon;
    public Image relicIcon;
    public Image gearIcon;
    public Text accessoryInfoText;

    /// <summary>
    /// These are stored as GameObjects. Update fetches their Text component with GetComponent on
    /// every frame rather than caching it.
    /// </summary>
    public GameObject itemNameText;
    public GameObject healthValue;
    public GameObject attackValue;
    public GameObject moveValue;
    public GameObject defenseValue;

    /// <summary>
    /// These hold the signed differences between this item and the equipped slot. Update rewrites
    /// both their text and their colour each frame.
    /// </summary>
    public GameObject healthValueChange;
    public GameObject attackValueChange;
    public GameObject moveValueChange;
    public GameObject defenseValueChange;

    /// <summary>
    /// Found by tag in Start. playerStats is the PlayerMovement on that object. It supplies the
    /// equipped slot stats read in Update and the accessoryRank read in OnTriggerStay2D.
    /// </summary>
    public GameObject player;
    public PlayerMovement playerStats;
    /// <summary>
    /// Set by the trigger callbacks and read every frame by Update. The info panel is refreshed
    /// only while this is true.
    /// </summary>
    public bool playerInTrigger = false;

    /// <summary>
    /// This is the pickup's own Animator, taken with GetComponent in Start. Update sets its
    /// playerInRange bool every frame: true while playerInTrigger holds and false otherwise.
    /// </summary>
    public Animator anim;

    /// <summary>
    /// Filled from the NameGeneration resource in Start. generateName draws from all four lists for
    /// every rarity, so each list needs at least one entry or the indexing throws.
    /// </summary>
    public List<string> prefixes = new List<string>();
    public List<string> titles = new List<string>();
    public List<string> affixes = new List<string>();
    public List<string> secondAffixes = new List<string>();

    /// <summary>
    /// Update checks weapon, helmet, armor and accessory in that order with separate ifs. When more
    /// than one is set, the last one decides both the stat differences and the slot icon. The
    /// trigger callbacks test only accessory, bossPower and bonusUpgrade.
    /// </summary>
    [Header("Item Slot Types")]
    public bool weapon;
    public bool helmet;
    public bool armor;
    public bool accessory;
    /// <summary>
    /// generateStats rolls a price only when this is set. Other items keep their serialized price.
    /// </summary>
    public bool shopItem;
    /// <summary>
    /// Makes the Rigidbody2D kinematic in Start. For rare and higher weapons, helmets and armor it
    /// also adds a fixed bonus to health, attack and defence after the rolls in generateStats.
    /// </summary>
    public bool startRoomItem;
    /// <summary>
    /// Read together with accessory. It keeps the effect text visible in the trigger callbacks,
    /// skips the price roll in generateStats and makes Start call GenerateBonusPrice at the end.
    /// </summary>
    public bool bonusUpgrade;
    /// <summary>
    /// Switches the panel to the gear icon in Update and makes OnDestroy show the how-to canvas.
    /// </summary>
    public bool bossPower;
    /// <summary>
    /// Each weapon kind maps to an itemType string in Start, and that string becomes the noun in
    /// the generated name.
    /// </summary>
    [Header("Weapons")]
    public bool dagger;
    public bool sword;
    public bool mace;
    public bool axe;
    public bool twoHandedSword;
    public bool twoHandedMace;
    public bool twoHandedAxe;
    /// <summary>
    /// The helmet kind only changes itemType. generateStats rolls helmet stats from the helmet
    /// flag, so a cap, a leather hat and a helm of the same rarity share the same ranges.
    /// </summary>
    [Header("Helmets")]
    public bool cap;
    public bool leatherHat;
    public bool steelHelm;
    /// <summary>
    /// Like the helmet kinds, these only choose itemType. Armor stats depend on the armor flag and
    /// the rarity alone.
    /// </summary>
    [Header("Armor")]
    public bool lightArmor;
    public bool leatherArmor;
    public bool steelArmor;
    [Header("Accessories")]
    public bool bloodRelic;
    public bool poisonRelic;
    public bool flamestepRelic;
    public bool herosSock;
    public bool soulLauncher;
    /// <summary>
    /// Any of these three, like the two passives below and bossPower, makes Update show the gear
    /// icon in place of the slot icon.
    /// </summary>
    [Header("Player Small Equipment")]
    public bool devilsOrb;
    public bool blueBotsEye;
    public bool legendsShield;
    [Header("Player Small Passives")]
    public bool magicMagnet;
    public bool goofyClover;
    /// <summary>
    /// Each flag adds its own increase in GenerateBonusPrice, which runs only when bonusUpgrade is
    /// set. If several flags are set, their increases add up.
    /// </summary>
    [Header("Permanent Upgrades")]
    public bool bonusHealth;
    public bool bonusDefense;
    public bool bonusAttack;
    /// <summary>
    /// Priced from the BonusMoveCount key, not from a key matching this flag's name, at 200 per
    /// count.
    /// </summary>
    public bool bonusMove;
    /// <summary>
    /// Priced from the current level rather than from a PlayerPrefs count.
    /// </summary>
    public bool fullHeal;
    [Header("Boss Ability Upgrades")]
    public bool boss001Ability;
    public bool boss002Ability;
    public bool boss003Ability;
    public bool boss004Ability;
    /// <summary>
    /// itemType is set in Start from the kind flags. If no kind flag is set, it keeps its
    /// serialized value, which generateName then uses as the whole noun.
    /// </summary>
    [Header("Item Type Name")]
    public string itemType;
    /// <summary>
    /// generateName writes this once. Update copies it into the shared name text every frame while
    /// the player is in range.
    /// </summary>
    public string fullItemName;
    [Header("Stats")]
    public int health;
    /// <summary>
    /// Rounded to two decimals at the end of generateStats, whether it was rolled or kept from the
    /// serialized value.
    /// </summary>
    public float moveSpeed;
    public int attack;
    public int defense;
    /// <summary>
    /// Starts from the serialized value. generateStats replaces it only for shop items, and
    /// GenerateBonusPrice adds onto whatever value is there.
    /// </summary>
    public int price;
    /// <summary>
    /// Only its serialized value applies here; no method in this class writes it.
    /// </summary>
    public int bonusPriceIncrease;
    /// <summary>
    /// Update copies this into the accessory text each frame, and no method in this class writes
    /// it.
    /// </summary>
    public string accessoryEffects;

    /// <summary>
    /// Rolled in Start from ScoreKeeper.level. The bonuses are added to health, attack and defence,
    /// and depthBonusHealth is also added to shop prices. Below level 5 no band matches, so they
    /// keep their serialized values.
    /// </summary>
    [Header("Item Stat Dungeon Bonus")]
    public int depthBonusHealth;
    public int depthBonusAttack;
    public int depthBonusDefense;

    /// <summary>
    /// Update recomputes these every frame as item stat minus equipped stat. If no slot flag is
    /// set, they are never recomputed and show whatever they last held.
    /// </summary>
    [Header("Differences in stats")]
    public int healthDifference;
    public float moveSpeedDifference;
    public int attackDifference;
    public int defenseDifference;

    /// <summary>
    /// Exactly one of these is expected. generateName, generateStats, Update and the arrow tables
    /// check them from common to stupid with separate ifs, so when several are set the later tier
    /// overwrites the earlier one's results.
    /// </summary>
    [Header("RARITY")]
    public bool common;
    public bool uncommon;
    public bool rare;
    public bool epic;
    public bool legendary;
    /// <summary>
    /// The highest tier: it gets the longest name and the widest rolls, and it is number 6 in the
    /// accessory arrow tables.
    /// </summary>
    public bool stupid;

    /// <summary>
    /// Only colliders tagged Player change anything; any other overlap leaves the shared UI alone.
    /// The blocks are separate ifs, not else-ifs, so an accessory can run more than one of them.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        // Ordinary gear shows the stat panel only. The accessory text and the rarity arrows are
        // hidden because the arrows only compare accessories.
        if (other.tag == "Player" && accessory == false)
        {
            // Toggling the Canvas component rather than deactivating its GameObject keeps the
            // object active. GameObject.Find in other pickups' Start needs that to find it.
            itemInfoCanvas.GetComponent<Canvas>().enabled = true;
            accessoryInfoPanel.enabled = false;
            accessoryInfoText.enabled = false;
            // Update reads this flag on the next frame and starts refreshing the panel and the
            // animator.
            playerInTrigger = true;
            arrowUp.enabled = false;
            arrowDown.enabled = false;
        }

        // Plain accessories show the effect text. The arrows are left alone here and only set in
        // OnTriggerStay2D.
        if (other.tag == "Player" && accessory == true && bossPower == false && bonusUpgrade == false)
        {
            itemInfoCanvas.GetComponent<Canvas>().enabled = true;
            accessoryInfoPanel.enabled = true;
            accessoryInfoText.enabled = true;
            playerInTrigger = true;
        }

        // Boss powers and bonus upgrades also show the effect text. An item with both flags runs
        // both blocks, which set the same values.
        if (other.tag == "Player" && accessory == true && bossPower == true)
        {
            itemInfoCanvas.GetComponent<Canvas>().enabled = true;
            accessoryInfoPanel.enabled = true;
            accessoryInfoText.enabled = true;
            playerInTrigger = true;
        }

        if (other.tag == "Player" && accessory == true && bonusUpgrade == true)
        {
            itemInfoCanvas.GetComponent<Canvas>().enabled = true;
            accessoryInfoPanel.enabled = true;
            accessoryInfoText.enabled = true;
            playerInTrigger = true;
        }
    }

    /// <summary>
    /// Repeats the Enter logic every physics step, so the panel stays visible if another pickup's
    /// Exit hid the shared canvas while this one is still overlapped.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Player" && accessory == false)
        {
            itemInfoCanvas.GetComponent<Canvas>().enabled = true;
            accessoryInfoPanel.enabled = false;
            accessoryInfoText.enabled = false;
            playerInTrigger = true;
            arrowUp.enabled = false;
            arrowDown.enabled = false;
        }

        // Plain accessories re-evaluate the arrows on every physics step. A change to
        // playerStats.accessoryRank while the player stands on the pickup therefore shows without
        // leaving the trigger.
        if (other.tag == "Player" && accessory == true && bossPower == false && bonusUpgrade == false)
        {
            itemInfoCanvas.GetComponent<Canvas>().enabled = true;
            accessoryInfoPanel.enabled = true;
            accessoryInfoText.enabled = true;
            playerInTrigger = true;
            // The arrow tables follow one rule. Number the rarities common = 1 up to stupid = 6.
            // The up arrow shows when that number is above accessoryRank, neither arrow when it is
            // equal, and the down arrow when it is below. Example: an epic (4) at rank 2 shows up,
            // and a common (1) at rank 3 shows down. A rank outside 0..6 leaves the arrows as they
            // were.
            if(playerStats.accessoryRank == 0)
            {
                // If no rarity flag is set, none of the checks in any rank block runs, and the
                // arrows keep their previous state.
                if (common == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
                if (uncommon == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
                if (rare == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
                if (epic == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
                if (legendary == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
                if (stupid == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
            }
            // Rank 1 matches common. A common accessory hides both arrows, and every higher tier
            // shows up.
            if (playerStats.accessoryRank == 1)
            {
                if (common == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = false;
                }
                if (uncommon == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
                if (rare == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
                if (epic == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
                if (legendary == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
                if (stupid == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
            }
            // Rank 2 matches uncommon. A common accessory shows down, an uncommon one shows
            // neither, and rare through stupid show up.
            if (playerStats.accessoryRank == 2)
            {
                if (common == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = true;
                }
                if (uncommon == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = false;
                }
                if (rare == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
                if (epic == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
                if (legendary == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
                if (stupid == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
            }
            if (playerStats.accessoryRank == 3)
            {
                if (common == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = true;
                }
                if (uncommon == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = true;
                }
                if (rare == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = false;
                }
                if (epic == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
                if (legendary == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
                if (stupid == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
            }
            // Rank 4 matches epic. Common, uncommon and rare show down, epic shows neither, and
            // legendary and stupid show up.
            if (playerStats.accessoryRank == 4)
            {
                if (common == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = true;
                }
                if (uncommon == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = true;
                }
                if (rare == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = true;
                }
                if (epic == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = false;
                }
                if (legendary == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
                if (stupid == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
            }
            // Rank 5 matches legendary. Only stupid still shows up, legendary hides both arrows,
            // and the four lower tiers show down.
            if (playerStats.accessoryRank == 5)
            {
                if (common == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = true;
                }
                if (uncommon == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = true;
                }
                if (rare == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = true;
                }
                if (epic == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = true;
                }
                if (legendary == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = false;
                }
                if (stupid == true)
                {
                    arrowUp.enabled = true;
                    arrowDown.enabled = false;
                }
            }
            // Rank 6 is the top of the scale, so no tier can show the up arrow here. Only stupid
            // ties and hides both.
            if (playerStats.accessoryRank == 6)
            {
                if (common == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = true;
                }
                if (uncommon == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = true;
                }
                if (rare == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = true;
                }
                if (epic == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = true;
                }
                if (legendary == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = true;
                }
                if (stupid == true)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = false;
                }
            }
        }

        // Boss powers and bonus upgrades only keep the effect text on and never set the arrows.
        // The arrows stay as another block or pickup left them until OnTriggerExit2D clears them.
        if (other.tag == "Player" && accessory == true && bossPower == true)
        {
            itemInfoCanvas.GetComponent<Canvas>().enabled = true;
            accessoryInfoPanel.enabled = true;
            accessoryInfoText.enabled = true;
            playerInTrigger = true;
        }

        if (other.tag == "Player" && accessory == true && bonusUpgrade == true)
        {
            itemInfoCanvas.GetComponent<Canvas>().enabled = true;
            accessoryInfoPanel.enabled = true;
            accessoryInfoText.enabled = true;
            playerInTrigger = true;
        }
    }

    /// <summary>
    /// The canvas, panel and arrows are shared scene objects. Leaving one pickup hides them even if
    /// another pickup still overlaps, until that one's Stay callback turns them back on.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player" && accessory == false)
        {
            itemInfoCanvas.GetComponent<Canvas>().enabled = false;
            accessoryInfoPanel.enabled = false;
            accessoryInfoText.enabled = false;
            // After this, Update sets playerInRange to false on the next frame and stops rewriting
            // the shared panel.
            playerInTrigger = false;
            arrowUp.enabled = false;
            arrowDown.enabled = false;
        }
        if (other.tag == "Player" && accessory == true && bossPower == false && bonusUpgrade == false)
        {
            itemInfoCanvas.GetComponent<Canvas>().enabled = false;
            accessoryInfoPanel.enabled = false;
            accessoryInfoText.enabled = false;
            playerInTrigger = false;
            arrowUp.enabled = false;
            arrowDown.enabled = false;
        }

        if (other.tag == "Player" && accessory == true && bossPower == true)
        {
            itemInfoCanvas.GetComponent<Canvas>().enabled = false;
            accessoryInfoPanel.enabled = false;
            accessoryInfoText.enabled = false;
            playerInTrigger = false;
        }

        if (other.tag == "Player" && accessory == true && bonusUpgrade == true)
        {
            itemInfoCanvas.GetComponent<Canvas>().enabled = false;
            accessoryInfoPanel.enabled = false;
            accessoryInfoText.enabled = false;
            playerInTrigger = false;
        }
        // Clears the arrows in every case, including boss-power and bonus items, whose blocks
        // above leave them untouched.
        arrowUp.enabled = false;
        arrowDown.enabled = false;
    }
    /// <summary>
    /// Rebuilds the whole panel every frame while the player is in range. A change to the equipped
    /// gear therefore shows up without re-entering the trigger.
    /// </summary>
    void Update()
    {
        // Every pickup with its player flag set writes to the same shared texts each frame. With
        // two overlapping pickups, the player sees the one whose Update runs later in the frame.
        if (playerInTrigger == true)
        {
            anim.SetBool("playerInRange", true);
            // If none of weapon, helmet, armor or accessory is set, no difference is recomputed
            // and the slot icons keep the state the last pickup gave them.
            if (weapon == true)
            {
                // Compares only against the matching slot on PlayerMovement. Example: attack 60
                // against an equipped weaponAttack of 45 gives +15.
                healthDifference = health - playerStats.weaponHealth;
                attackDifference = attack - playerStats.weaponAttack;
                moveSpeedDifference = moveSpeed - playerStats.weaponSpeed;
                defenseDifference = defense - playerStats.weaponDefense;
                armorIcon.enabled = false;
                helmetIcon.enabled = false;
                weaponIcon.enabled = true;
                relicIcon.enabled = false;
                gearIcon.enabled = false;
            }
            // Same subtraction against the helm fields. Example: defense 40 against an equipped
            // helmDefense of 55 gives -15, which is shown in red further down.
            if (helmet == true)
            {
                healthDifference = health - playerStats.helmHealth;
                attackDifference = attack - playerStats.helmAttack;
                moveSpeedDifference = moveSpeed - playerStats.helmSpeed;
                defenseDifference = defense - playerStats.helmDefense;
                armorIcon.enabled = false;
                helmetIcon.enabled = true;
                weaponIcon.enabled = false;
                relicIcon.enabled = false;
                gearIcon.enabled = false;
            }
            // Same pattern against the armor fields. Each slot block enables only its own icon and
            // disables the other four.
            if (armor == true)
            {
                healthDifference = health - playerStats.armorHealth;
                attackDifference = attack - playerStats.armorAttack;
                moveSpeedDifference = moveSpeed - playerStats.armorSpeed;
                defenseDifference = defense - playerStats.armorDefense;
                armorIcon.enabled = true;
                helmetIcon.enabled = false;
                weaponIcon.enabled = false;
                relicIcon.enabled = false;
                gearIcon.enabled = false;
            }
            if (accessory == true)
            {
                // Accessory items compare against the acc fields, including boss powers and bonus
                // upgrades that carry the accessory flag. moveSpeedDifference stays a float here.
                healthDifference = health - playerStats.accHealth;
                attackDifference = attack - playerStats.accAttack;
                moveSpeedDifference = moveSpeed - playerStats.accSpeed;
                defenseDifference = defense - playerStats.accDefense;
                armorIcon.enabled = false;
                helmetIcon.enabled = false;
                weaponIcon.enabled = false;
                relicIcon.enabled = true;
                gearIcon.enabled = false;
            }

            // Small equipment, passives and boss powers use the generic gear icon. They override
            // whatever slot icon was picked above.
            if (devilsOrb == true || blueBotsEye == true || legendsShield == true || magicMagnet == true || goofyClover == true || bossPower == true)
            {
                armorIcon.enabled = false;
                helmetIcon.enabled = false;
                weaponIcon.enabled = false;
                relicIcon.enabled = false;
                gearIcon.enabled = true;
            }

            // Written first without a sign. The green branches below rewrite positive and zero
            // values with a leading "+".
            healthValueChange.GetComponent<Text>().text = healthDifference.ToString();
            attackValueChange.GetComponent<Text>().text = attackDifference.ToString();
            moveValueChange.GetComponent<Text>().text = moveSpeedDifference.ToString();
            defenseValueChange.GetComponent<Text>().text = defenseDifference.ToString();

            // These four texts show the item's own stats, not the differences, so the player sees
            // both the value and the change.
            healthValue.GetComponent<Text>().text = health.ToString();
            attackValue.GetComponent<Text>().text = attack.ToString();
            defenseValue.GetComponent<Text>().text = defense.ToString();
            moveValue.GetComponent<Text>().text = moveSpeed.ToString();

            // Written for every item, even gear. For gear, the trigger callbacks keep the
            // accessory text component disabled.
            accessoryInfoText.text = accessoryEffects;

            // The threshold is -1 because the values are integers, so zero counts as no loss. It
            // is shown green as "+0".
            if (healthDifference <= -1)
            {
                healthValueChange.GetComponent<Text>().color = Color.red;
            }
            else
            {
                healthValueChange.GetComponent<Text>().color = Color.green;
                healthValueChange.GetComponent<Text>().text = "+" + healthDifference.ToString();
            }
            // Example: an attackDifference of -12 stays "-12" in red, while 7 becomes "+7" in
            // green.
            if (attackDifference <= -1)
            {
                attackValueChange.GetComponent<Text>().color = Color.red;
            }
            else
            {
                attackValueChange.GetComponent<Text>().color = Color.green;
                attackValueChange.GetComponent<Text>().text = "+" + attackDifference.ToString();
            }
            // Speeds are floats, so any difference below zero is a loss.
            if (moveSpeedDifference < 0)
            {
                moveValueChange.GetComponent<Text>().color = Color.red;
            }
            else
            {
                moveValueChange.GetComponent<Text>().color = Color.green;
                moveValueChange.GetComponent<Text>().text = "+" + moveSpeedDifference.ToString();
            }
            // Defence follows the same rule: -1 and below is red, and 0 and above is green with a
            // plus sign.
            if (defenseDifference <= -1)
            {
                defenseValueChange.GetComponent<Text>().color = Color.red;
            }
            else
            {
                defenseValueChange.GetComponent<Text>().color = Color.green;
                defenseValueChange.GetComponent<Text>().text = "+" + defenseDifference.ToString();
            }

            // The name text and the panel tint both follow rarity. Panel alpha stays 200 for every
            // tier so the panel is always partly transparent.
            if (common == true)
            {
                // Common uses a plain grey panel with white text. The later tiers below overwrite
                // both colours when their flag is set.
                itemNameText.GetComponent<Text>().color = Color.white;
                itemInfoPanel.GetComponent<Image>().color = new Color32(160, 160, 160, 200);
            }
            if (uncommon == true)
            {
                itemNameText.GetComponent<Text>().color = Color.green;
                itemInfoPanel.GetComponent<Image>().color = new Color32(0, 180, 0, 200);
            }
            if (rare == true)
            {
                itemNameText.GetComponent<Text>().color = Color.blue;
                itemInfoPanel.GetComponent<Image>().color = new Color32(0, 120, 255, 200);
            }
            if (epic == true)
            {
                itemNameText.GetComponent<Text>().color = Color.magenta;
                itemInfoPanel.GetComponent<Image>().color = new Color32(180, 0, 180, 200);
            }
            if (legendary == true)
            {
                itemNameText.GetComponent<Text>().color = Color.yellow;
                itemInfoPanel.GetComponent<Image>().color = new Color32(255, 160, 60, 200);
            }
            if (stupid == true)
            {
                itemNameText.GetComponent<Text>().color = Color.red;
                itemInfoPanel.GetComponent<Image>().color = new Color32(180, 0, 0, 200);
            }
            // The name text is rewritten every frame from fullItemName, which generateName set
            // once in Start.
            itemNameText.GetComponent<Text>().text = fullItemName;
        }
        else
        {
            // Sent every frame while the player is away, so the bool follows playerInTrigger with
            // at most one frame of delay.
            anim.SetBool("playerInRange", false);
        }
    }

    /// <summary>
    /// Every GameObject.Find here needs an active scene object with exactly that name. A missing
    /// one throws on the GetComponent call or later in Update.
    /// </summary>
    void Start()
    {
        // The arrows are looked up first. Like every lookup below, this throws if the named object
        // is inactive or absent when this pickup starts.
        arrowUp = GameObject.Find("Arrow_Up").GetComponent<Image>();
        arrowDown = GameObject.Find("Arrow_Down").GetComponent<Image>();
        // FindGameObjectWithTag returns null when no object is tagged Player, and the GetComponent
        // call on the next line then throws.
        player = GameObject.FindGameObjectWithTag("Player");
        playerStats = player.GetComponent<PlayerMovement>();

        // A TextAsset from a Resources folder. Its lines are parsed further down into the four
        // word lists.
        TextAsset txt = (TextAsset)Resources.Load("NameGeneration");

        // Every pickup runs these lookups in its own Start, so all pickups end up pointing at the
        // same scene objects.
        accessoryInfoPanel = GameObject.Find("AccessoryInfoPanel").GetComponent<Image>();
        accessoryInfoText = GameObject.Find("AccessoryText").GetComponent<Text>();
        itemInfoCanvas = GameObject.Find("ItemInfoCanvas");
        itemInfoPanel = GameObject.Find("ItemInfoPanel");
        itemNameText = GameObject.Find("ItemName");
        healthValue = GameObject.Find("HP_Amount");
        defenseValue = GameObject.Find("Def_Amount");
        attackValue = GameObject.Find("Atk_Amount");
        moveValue = GameObject.Find("Mov_Amount");
        healthValueChange = GameObject.Find("HP_Change");
        defenseValueChange = GameObject.Find("Def_Change");
        attackValueChange = GameObject.Find("Atk_Change");
        moveValueChange = GameObject.Find("Mov_Change");
        // Unlike the shared UI, the Animator comes from this pickup itself, so each pickup
        // animates on its own.
        anim = GetComponent<Animator>();
        armorIcon = GameObject.Find("ArmorIcon").GetComponent<Image>();
        helmetIcon = GameObject.Find("HelmetIcon").GetComponent<Image>();
        weaponIcon = GameObject.Find("WeaponIcon").GetComponent<Image>();
        relicIcon = GameObject.Find("RelicIcon").GetComponent<Image>();
        gearIcon = GameObject.Find("GearIcon").GetComponent<Image>();

        // Kinematic, so the start-room item is not moved by gravity or collisions.
        if (startRoomItem == true)
        {
            // Needs a Rigidbody2D on the pickup. Without one, GetComponent returns null and the
            // assignment throws.
            GetComponent<Rigidbody2D>().isKinematic = true;
        }

        // Integer Random.Range excludes its upper bound. For example 20..40 yields 20 to 39.
        // Levels in the gaps between tiers are impossible because the bands are contiguous from 5
        // upward.
        if (ScoreKeeper.level >= 5 && ScoreKeeper.level <= 9)
        {
            // Example: on level 7 the health bonus is 20 to 39, the attack bonus 10 to 24 and the
            // defence bonus 20 to 39.
            depthBonusHealth = Random.Range(20, 40);
            depthBonusAttack = Random.Range(10, 25);
            depthBonusDefense = Random.Range(20, 40);
        }
        if (ScoreKeeper.level >= 10 && ScoreKeeper.level <= 19)
        {
            // Example: on level 12 the health bonus lands between 80 and 189, a large step up from
            // the 5 to 9 band.
            depthBonusHealth = Random.Range(80, 190);
            depthBonusAttack = Random.Range(20, 40);
            depthBonusDefense = Random.Range(35, 60);
        }
        if (ScoreKeeper.level >= 20 && ScoreKeeper.level <= 29)
        {
            depthBonusHealth = Random.Range(100, 220);
            depthBonusAttack = Random.Range(60, 120);
            depthBonusDefense = Random.Range(75, 120);
        }
        if (ScoreKeeper.level >= 30 && ScoreKeeper.level <= 39)
        {
            depthBonusHealth = Random.Range(180, 320);
            depthBonusAttack = Random.Range(70, 150);
            depthBonusDefense = Random.Range(100, 180);
        }
        // No upper cap. Every level from 40 up uses the same range.
        if (ScoreKeeper.level >= 40)
        {
            // Example: on level 45 the health bonus is 300 to 799. It is added to every health
            // roll and every shop price.
            depthBonusHealth = Random.Range(300, 800);
            depthBonusAttack = Random.Range(100, 300);
            depthBonusDefense = Random.Range(200, 300);
        }


        // Header lines must equal the section names exactly. A line that carries a trailing '\r'
        // or space is not recognised as a header and is added as a word to the current list.
        string[] arr = txt.text.Split('\n');
        // Starts in prefix mode, so words that appear before any header go into prefixes.
        bool isPrefix = true;
        // The lists are not cleared first. Entries assigned in the Inspector stay, and the file's
        // words are appended after them.
        bool isTitle = false;
        bool isAffix = false;
        bool isSecondAffix = false;
        // Lines are read in file order. A section header may appear more than once, and each later
        // section appends to the same list.
        for (int j = 0; j < arr.Length; j++)
        {
            if (arr[j] == "Prefix:")
            {
                isPrefix = true;
                isTitle = false;
                isAffix = false;
                isSecondAffix = false;
                Debug.Log("adding prefixes");
            }
            else if (arr[j] == "Titles:")
            {
                isPrefix = false;
                isTitle = true;
                isAffix = false;
                isSecondAffix = false;
                Debug.Log("adding titles");
            }
            else if (arr[j] == "Affix:")
            {
                isPrefix = false;
                isTitle = false;
                isAffix = true;
                isSecondAffix = false;
                Debug.Log("adding affixes");
            }
            else if (arr[j] == "Second Affix:")
            {
                isPrefix = false;
                isTitle = false;
                isAffix = false;
                isSecondAffix = true;
                Debug.Log("adding second affixes");
            }
            else
            {
                // Blank lines, such as the one after the final newline, are skipped so no empty
                // word is drawn.
                if (arr[j] != string.Empty)
                {
                    // Each header sets one flag and clears the other three. Exactly one mode is
                    // active, so each word lands in exactly one list.
                    if (isPrefix == true)
                    {
                        prefixes.Add(arr[j]);
                    }
                    if (isTitle == true)
                    {
                        titles.Add(arr[j]);
                    }
                    if (isAffix == true)
                    {
                        affixes.Add(arr[j]);
                    }
                    if (isSecondAffix == true)
                    {
                        secondAffixes.Add(arr[j]);
                    }
                }
            }
        }
        // Only one kind flag should be set. When several are, the last matching assignment below
        // decides itemType.
        if (dagger == true)
        {
            // Weapon kinds are checked first, then helmet kinds, then armor kinds. A helmet or
            // armor kind flag therefore overrides any weapon kind set alongside it.
            itemType = "Dagger";
        }
        if (sword == true)
        {
            itemType = "Sword";
        }
        if (mace == true)
        {
            itemType = "Mace";
        }
        if (axe == true)
        {
            itemType = "Axe";
        }
        if (twoHandedSword == true)
        {
            itemType = "Big Sword";
        }
        if (twoHandedMace == true)
        {
            itemType = "Big Mace";
        }
        if (twoHandedAxe == true)
        {
            itemType = "Big Axe";
        }

        if (cap == true)
        {
            itemType = "Cap";
        }
        if (leatherHat == true)
        {
            itemType = "Leather Hat";
        }
        if (steelHelm == true)
        {
            itemType = "Helm";
        }

        if (lightArmor == true)
        {
            itemType = "Light Clothes";
        }
        if (leatherArmor == true)
        {
            itemType = "Leather Armor";
        }
        if (steelArmor == true)
        {
            itemType = "Armor";
        }

        // Order matters. generateName needs itemType and the word lists from above. generateStats
        // needs the depth bonuses. GenerateBonusPrice adds onto the price that generateStats may
        // have set.
        generateName();
        generateStats();
        if (bonusUpgrade == true)
        {
            // GenerateBonusPrice runs after generateStats, so its increase is added to the final
            // price instead of being replaced by a later price roll.
            GenerateBonusPrice();
        }
    }

    /// <summary>
    /// Builds longer names for higher rarities. Uncommon adds a prefix, rare adds an affix, epic
    /// adds a title, legendary adds a second prefix and stupid adds a second affix. If no rarity
    /// flag is set, the name is the bare item type.
    /// </summary>
    string generateName()
    {
        // Integer Random.Range(0, Count) returns an index from 0 to Count - 1; with 4 prefixes it
        // picks index 0, 1, 2 or 3. All four words are drawn here whatever the rarity, including
        // words the chosen format does not use.
        string prefix = prefixes[Random.Range(0, prefixes.Count)];
        string title = titles[Random.Range(0, titles.Count)];
        string itemName = itemType;
        string affix = affixes[Random.Range(0, affixes.Count)];
        string secondaryAffix = secondAffixes[Random.Range(0, secondAffixes.Count)];

        string generatedItemName = itemName;

        // Common keeps the bare type, the same as the default assigned just above.
        if (common == true)
        {
            generatedItemName = itemName;
        }

        if (uncommon == true)
        {
            generatedItemName = prefix + " " + itemName;
        }

        // Example with prefix A, affix C and type Sword: uncommon gives "A Sword" and rare gives
        // "A Sword C".
        if (rare == true)
        {
            generatedItemName = prefix + " " + itemName + " " + affix;
        }

        // Epic inserts the title between the prefix and the type. With title B this gives "A B
        // Sword C".
        if (epic == true)
        {
            generatedItemName = prefix + " " + title + " " + itemName + " " + affix;
        }

        if (legendary == true)
        {
            // The second prefix is drawn independently of the first, so the same word can appear
            // twice.
            generatedItemName = prefix + " " + prefixes[Random.Range(0, prefixes.Count)] + " " + title + " " + itemName + " " + affix;
        }
        // Stupid is the legendary format with the second affix appended at the end.
        if (stupid == true)
        {
            generatedItemName = prefix + " " + prefixes[Random.Range(0, prefixes.Count)] + " " + title + " " + itemName + " " + affix + " " + secondaryAffix;
        }
        // Stored on the component so that Update can show it in the shared name text.
        fullItemName = generatedItemName;
        return generatedItemName;
    }
    /// <summary>
    /// Rolls stats per rarity and slot, adding the depth bonus to health, attack and defence. Only
    /// dagger and sword set weapon stats. Other weapon kinds, and accessories, keep their
    /// serialized stat values.
    /// </summary>
    void generateStats()
    {
        #region Config - Common
        // Example: a common dagger on level 7 rolls health -20..29 plus a bonus of 20..39, giving
        // 0..68. Attack is 4..29 plus 10..24, giving 14..53.
        if (common == true)
        {
            if (weapon == true)
            {
                // If both dagger and sword are set, the sword block runs second and its rolls
                // replace the dagger's.
                if (dagger == true)
                {
                    health = Random.Range(-20, 30) + depthBonusHealth;
                    // Float Random.Range includes both ends, unlike the integer version used for
                    // the other stats.
                    moveSpeed = Random.Range(0.0f, 0.35f);
                    // Integer ranges here exclude the upper bound, so attack before the bonus is 4
                    // to 29.
                    attack = Random.Range(4, 30) + depthBonusAttack;
                    defense = Random.Range(-5, 15) + depthBonusDefense;
                    if (shopItem == true)
                    {
                        // Shop prices add depthBonusHealth, so deeper levels make items cost more.
                        // Example: a roll of 50 at a depth bonus of 30 gives a price of 80.
                        // Non-shop items keep their serialized price.
                        price = Random.Range(40, 80) + depthBonusHealth;
                    }
                }
                if (sword == true)
                {
                    health = Random.Range(-10, 40) + depthBonusHealth;
                    moveSpeed = Random.Range(-0.15f, 0.12f);
                    attack = Random.Range(4, 50) + depthBonusAttack;
                    defense = Random.Range(-10, 25) + depthBonusDefense;
                    if (shopItem == true)
                    {
                        price = Random.Range(60, 100) + depthBonusHealth;
                    }
                }
            }

            // Helmet and armor blocks check only the slot, not the kind flags, so every kind in
            // the slot shares these ranges.
            if (helmet == true)
            {
                health = Random.Range(10, 50) + depthBonusHealth;
                moveSpeed = Random.Range(-0.1f, 0.1f);
                attack = Random.Range(-5, 15) + depthBonusAttack;
                defense = Random.Range(5, 35) + depthBonusDefense;
                if (shopItem == true)
                {
                    price = Random.Range(25, 50) + depthBonusHealth;
                }
            }

            if (armor == true)
            {
                health = Random.Range(-10, 60) + depthBonusHealth;
                moveSpeed = Random.Range(-0.1f, 0.25f);
                attack = Random.Range(-2, 25) + depthBonusAttack;
                defense = Random.Range(5, 40) + depthBonusDefense;
                if (shopItem == true)
                {
                    price = Random.Range(30, 55) + depthBonusHealth;
                }
            }

            if (accessory == true)
            {
                // Bonus upgrades get no price roll here. Their price starts from the serialized
                // value and is raised in GenerateBonusPrice.
                if(bonusUpgrade == true)
                {
                }
                else
                {
                    if (shopItem == true)
                    {
                        // Example: a common shop relic with a serialized depth bonus of 0 costs
                        // 140 to 249.
                        price = Random.Range(140, 250) + depthBonusHealth;
                    }
                }
            }
        }
        #endregion
        #region Config - Uncommon
        // Uncommon shifts the rolls. For example, a dagger's attack roll rises from 4..29 to
        // 25..54.
        if (uncommon == true)
        {
            if (weapon == true)
            {
                if (dagger == true)
                {
                    health = Random.Range(-15, 45) + depthBonusHealth;
                    // This is a float range, so both 0.1 and 0.5 can be rolled before the final
                    // rounding.
                    moveSpeed = Random.Range(0.1f, 0.5f);
                    attack = Random.Range(25, 55) + depthBonusAttack;
                    defense = Random.Range(-10, 25) + depthBonusDefense;
                    if (shopItem == true)
                    {
                        price = Random.Range(80, 110) + depthBonusHealth;
                    }
                }
                if (sword == true)
                {
                    health = Random.Range(-5, 55) + depthBonusHealth;
                    moveSpeed = Random.Range(-0.1f, 0.15f);
                    attack = Random.Range(45, 70) + depthBonusAttack;
                    defense = Random.Range(-12, 35) + depthBonusDefense;
                    if (shopItem == true)
                    {
                        price = Random.Range(95, 140) + depthBonusHealth;
                    }
                }
            }

            if (helmet == true)
            {
                health = Random.Range(30, 70) + depthBonusHealth;
                moveSpeed = Random.Range(-0.1f, 0.1f);
                // The helmet attack roll here is 0 to 9, plus the depth attack bonus.
                attack = Random.Range(0, 10) + depthBonusAttack;
                defense = Random.Range(15, 40) + depthBonusDefense;
                if (shopItem == true)
                {
                    price = Random.Range(40, 80) + depthBonusHealth;
                }
            }

            if (armor == true)
            {
                health = Random.Range(5, 60) + depthBonusHealth;
                moveSpeed = Random.Range(-0.1f, 0.2f);
                attack = Random.Range(0, 25) + depthBonusAttack;
                defense = Random.Range(10, 55) + depthBonusDefense;
                if (shopItem == true)
                {
                    price = Random.Range(60, 150) + depthBonusHealth;
                }
            }

            if (accessory == true)
            {
                if (bonusUpgrade == true)
                {
                }
                else
                {
                    if (shopItem == true)
                    {
                        price = Random.Range(275, 375) + depthBonusHealth;
                    }
                }
            }
        }
        #endregion
        #region Config - Rare
        // From rare upward, each weapon, helmet and armor block also applies a start-room bonus
        // when startRoomItem is set.
        if (rare == true)
        {
            if (weapon == true)
            {
                if (dagger == true)
                {
                    health = Random.Range(-10, 55) + depthBonusHealth;
                    moveSpeed = Random.Range(0.15f, 0.52f);
                    attack = Random.Range(45, 70) + depthBonusAttack;
                    defense = Random.Range(-12, 30) + depthBonusDefense;
                    if (shopItem == true)
                    {
                        price = Random.Range(110, 200) + depthBonusHealth;
                    }
                }
                if (sword == true)
                {
                    health = Random.Range(-10, 60) + depthBonusHealth;
                    moveSpeed = Random.Range(-0.15f, 0.15f);
                    attack = Random.Range(55, 85) + depthBonusAttack;
                    defense = Random.Range(-20, 40) + depthBonusDefense;
                    if (shopItem == true)
                    {
                        price = Random.Range(130, 280) + depthBonusHealth;
                    }
                }
                // The start-room bonus is added after the dagger or sword roll, so it stacks on
                // top of the depth bonus. Common and uncommon items have no such bonus.
                if (startRoomItem == true)
                {
                    // Example: a rare start-room sword that rolls attack 60 with a depth bonus of
                    // 30 ends at 60 + 30 + 50 = 140. For a weapon that is neither dagger nor
                    // sword, the bonus lands on the serialized stats.
                    health = health + 30;
                    attack = attack + 50;
                    defense = defense + 30;
                }
            }

            if (helmet == true)
            {
                health = Random.Range(55, 85) + depthBonusHealth;
                moveSpeed = Random.Range(-0.25f, 0.2f);
                attack = Random.Range(0, 15) + depthBonusAttack;
                defense = Random.Range(30, 55) + depthBonusDefense;
                if (shopItem == true)
                {
                    price = Random.Range(80, 110) + depthBonusHealth;
                }
                // Helmets and armor add their start-room bonus inside their own block, after the
                // price roll. The price roll does not read the stats.
                if (startRoomItem == true)
                {
                    health = health + 80;
                    attack = attack + 15;
                    defense = defense + 45;
                }
            }

            if (armor == true)
            {
                health = Random.Range(45, 75) + depthBonusHealth;
                moveSpeed = Random.Range(-0.15f, 0.25f);
                attack = Random.Range(5, 30) + depthBonusAttack;
                defense = Random.Range(35, 65) + depthBonusDefense;
                if (shopItem == true)
                {
                    price = Random.Range(125, 190) + depthBonusHealth;
                }
                if (startRoomItem == true)
                {
                    health = health + 80;
                    attack = attack + 20;
                    defense = defense + 45;
                }
            }

            if (accessory == true)
            {
                if (bonusUpgrade == true)
                {
                }
                else
                {
                    if (shopItem == true)
                    {
                        // Rare shop accessories cost 380 to 499 plus depthBonusHealth.
                        price = Random.Range(380, 500) + depthBonusHealth;
                    }
                }
            }

        }
        #endregion
        #region Config - Epic
        if (epic == true)
        {
            if (weapon == true)
            {
                if (dagger == true)
                {
                    health = Random.Range(-18, 60) + depthBonusHealth;
                    // Epic daggers never lower speed, because this roll is 0.2 to 0.6 inclusive.
                    moveSpeed = Random.Range(0.2f, 0.6f);
                    attack = Random.Range(55, 90) + depthBonusAttack;
                    defense = Random.Range(-12, 30) + depthBonusDefense;
                    if (shopItem == true)
                    {
                        price = Random.Range(200, 300) + depthBonusHealth;
                    }
                }
                if (sword == true)
                {
                    health = Random.Range(-10, 60) + depthBonusHealth;
                    moveSpeed = Random.Range(-0.2f, 0.2f);
                    attack = Random.Range(65, 90) + depthBonusAttack;
                    defense = Random.Range(-20, 55) + depthBonusDefense;
                    if (shopItem == true)
                    {
                        price = Random.Range(275, 375) + depthBonusHealth;
                    }
                }
                if (startRoomItem == true)
                {
                    health = health + 60;
                    // Epic start-room weapons gain 60 health, 80 attack and 50 defence on top of
                    // the rolled values.
                    attack = attack + 80;
                    defense = defense + 50;
                }
            }

            if (helmet == true)
            {
                health = Random.Range(70, 100) + depthBonusHealth;
                moveSpeed = Random.Range(-0.2f, 0.25f);
                attack = Random.Range(10, 30) + depthBonusAttack;
                defense = Random.Range(45, 70) + depthBonusDefense;
                if (shopItem == true)
                {
                    price = Random.Range(110, 200) + depthBonusHealth;
                }
                if (startRoomItem == true)
                {
                    health = health + 80;
                    attack = attack + 25;
                    defense = defense + 75;
                }
            }

            if (armor == true)
            {
                health = Random.Range(60, 95) + depthBonusHealth;
                // Epic armor rolls speed from 0 upward, so it never slows the wearer by itself.
                // The shown difference can still be negative against faster equipped armor.
                moveSpeed = Random.Range(0.0f, 0.18f);
                attack = Random.Range(12, 40) + depthBonusAttack;
                defense = Random.Range(50, 85) + depthBonusDefense;
                if (shopItem == true)
                {
                    price = Random.Range(200, 300) + depthBonusHealth;
                }
                if (startRoomItem == true)
                {
                    health = health + 80;
                    attack = attack + 30;
                    defense = defense + 80;
                }
            }

            if (accessory == true)
            {
                if (bonusUpgrade == true)
                {
                }
                else
                {
                    if (shopItem == true)
                    {
                        price = Random.Range(500, 650) + depthBonusHealth;
                    }
                }
            }
        }
        #endregion
        #region Config - Legendary
        if (legendary == true)
        {
            if (weapon == true)
            {
                if (dagger == true)
                {
                    health = Random.Range(-10, 75) + depthBonusHealth;
                    moveSpeed = Random.Range(0.2f, 0.6f);
                    attack = Random.Range(70, 120) + depthBonusAttack;
                    defense = Random.Range(-12, 30) + depthBonusDefense;
                    if (shopItem == true)
                    {
                        price = Random.Range(280, 360) + depthBonusHealth;
                    }
                }
                if (sword == true)
                {
                    health = Random.Range(-20, 65) + depthBonusHealth;
                    // Legendary swords can roll a speed as low as -0.25. Update shows this in red
                    // whenever it falls below the equipped weapon's speed.
                    moveSpeed = Random.Range(-0.25f, 0.25f);
                    attack = Random.Range(85, 150) + depthBonusAttack;
                    defense = Random.Range(-30, 60) + depthBonusDefense;
                    if (shopItem == true)
                    {
                        price = Random.Range(320, 450) + depthBonusHealth;
                    }
                }
                if (startRoomItem == true)
                {
                    health = health + 50;
                    attack = attack + 100;
                    defense = defense + 30;
                }
            }

            if (helmet == true)
            {
                health = Random.Range(85, 110) + depthBonusHealth;
                moveSpeed = Random.Range(-0.23f, 0.26f);
                attack = Random.Range(15, 40) + depthBonusAttack;
                defense = Random.Range(60, 100) + depthBonusDefense;
                if (shopItem == true)
                {
                    price = Random.Range(200, 300) + depthBonusHealth;
                }
                if (startRoomItem == true)
                {
                    health = health + 100;
                    attack = attack + 25;
                    defense = defense + 40;
                }
            }

            if (armor == true)
            {
                health = Random.Range(80, 105) + depthBonusHealth;
                moveSpeed = Random.Range(0.1f, 0.18f);
                attack = Random.Range(20, 55) + depthBonusAttack;
                defense = Random.Range(70, 105) + depthBonusDefense;
                if (shopItem == true)
                {
                    price = Random.Range(250, 350) + depthBonusHealth;
                }
                if (startRoomItem == true)
                {
                    health = health + 60;
                    attack = attack + 30;
                    defense = defense + 90;
                }
            }

            if (accessory == true)
            {
                if (bonusUpgrade == true)
                {
                }
                else
                {
                    if (shopItem == true)
                    {
                        // Legendary shop accessories cost 700 to 999 plus depthBonusHealth.
                        price = Random.Range(700, 1000) + depthBonusHealth;
                    }
                }
            }
        }
        #endregion
        #region Config - Stupid
        if (stupid == true)
        {
            if (weapon == true)
            {
                if (dagger == true)
                {
                    health = Random.Range(50, 110) + depthBonusHealth;
                    moveSpeed = Random.Range(0.2f, 0.6f);
                    attack = Random.Range(125, 300) + depthBonusAttack;
                    defense = Random.Range(-12, 30) + depthBonusDefense;
                    if (shopItem == true)
                    {
                        price = Random.Range(400, 800) + depthBonusHealth;
                    }
                }
                if (sword == true)
                {
                    health = Random.Range(30, 100) + depthBonusHealth;
                    moveSpeed = Random.Range(-0.2f, 0.35f);
                    // Example: on level 45 a stupid sword's attack is 150..449 plus 100..299, so
                    // 250 to 748.
                    attack = Random.Range(150, 450) + depthBonusAttack;
                    defense = Random.Range(8, 80) + depthBonusDefense;
                    if (shopItem == true)
                    {
                        price = Random.Range(750, 1200) + depthBonusHealth;
                    }
                }
                if (startRoomItem == true)
                {
                    health = health + 60;
                    attack = attack + 120;
                    defense = defense + 55;
                }
            }

            if (helmet == true)
            {
                health = Random.Range(120, 200) + depthBonusHealth;
                // Stupid helmets roll speed from -0.5 to 0.5, the widest speed range in this
                // method.
                moveSpeed = Random.Range(-0.5f, 0.5f);
                attack = Random.Range(40, 85) + depthBonusAttack;
                defense = Random.Range(100, 150) + depthBonusDefense;
                if (shopItem == true)
                {
                    price = Random.Range(300, 450) + depthBonusHealth;
                }
                if (startRoomItem == true)
                {
                    health = health + 80;
                    attack = attack + 40;
                    defense = defense + 65;
                }
            }

            if (armor == true)
            {
                // Stupid armor health is 105 to 119 before the depth bonus, a narrow band.
                health = Random.Range(105, 120) + depthBonusHealth;
                moveSpeed = Random.Range(0.15f, 0.2f);
                attack = Random.Range(40, 95) + depthBonusAttack;
                defense = Random.Range(110, 180) + depthBonusDefense;
                // The order differs from the other tiers but the result is the same, since the
                // bonus and the price touch different fields.
                if (startRoomItem == true)
                {
                    health = health + 120;
                    attack = attack + 35;
                    defense = defense + 100;
                }
                if (shopItem == true)
                {
                    price = Random.Range(500, 750) + depthBonusHealth;
                }
            }
            if (accessory == true)
            {
                if (bonusUpgrade == true)
                {
                }
                else
                {
                    if (shopItem == true)
                    {
                        // This is the highest shop price roll: 1500 to 2999 plus depthBonusHealth.
                        price = Random.Range(1500, 3000) + depthBonusHealth;
                    }
                }
            }
        }
        #endregion
        // Rounds moveSpeed to two decimals for display. Example: 0.347 becomes 34.7, rounds to 35,
        // and comes back as 0.35.
        moveSpeed = Mathf.Round(moveSpeed * 100.0f) / 100.0f;
    }
    /// <summary>
    /// Raises the price by how many times each permanent upgrade was already bought. Example:
    /// BonusHealth at 3 adds 30, and a full heal on level 12 adds 1200. PlayerPrefs.GetInt returns
    /// 0 for a missing key, which adds nothing.
    /// </summary>
    void GenerateBonusPrice()
    {
        // Each flag is checked separately, so an item with several upgrade flags adds all their
        // increases to the price.
        if (bonusHealth == true)
        {
            price = price + (PlayerPrefs.GetInt("BonusHealth") * 10);
        }
        if (bonusDefense == true)
        {
            price = price + (PlayerPrefs.GetInt("BonusDefense") * 10);
        }
        if (bonusAttack == true)
        {
            // Attack upgrades cost 15 per earlier purchase. Example: BonusAttack at 4 adds 60.
            price = price + (PlayerPrefs.GetInt("BonusAttack") * 15);
        }
        if (fullHeal == true)
        {
            price = price + (ScoreKeeper.level * 100);
        }
        if (bonusMove == true)
        {
            // Example: BonusMoveCount at 2 adds 400, the steepest rise per count of the four
            // counters.
            price = price + (PlayerPrefs.GetInt("BonusMoveCount") * 200);
        }
        
    }
    /// <summary>
    /// A coroutine, so it must be started with StartCoroutine. Only common restores white after one
    /// second. The other rarities leave the sprite red.
    /// </summary>
    IEnumerator Blink()
    {

        // Common dims to grey, waits one second of scaled game time through WaitForSeconds, then
        // restores white.
        if (common == true)
        {
            gameObject.GetComponent<SpriteRenderer>().color = Color.grey;
            yield return new WaitForSeconds(1f);
            gameObject.GetComponent<SpriteRenderer>().color = Color.white;
        }
        // When common is not set, these blocks set red at once with no yield, so the coroutine
        // finishes in the frame it starts.
        if (uncommon == true)
        {
            gameObject.GetComponent<SpriteRenderer>().color = Color.red;
        }
        if (rare == true)
        {
            gameObject.GetComponent<SpriteRenderer>().color = Color.red;
        }
        if (epic == true)
        {
            gameObject.GetComponent<SpriteRenderer>().color = Color.red;
        }
        if (legendary == true)
        {
            gameObject.GetComponent<SpriteRenderer>().color = Color.red;
        }
        if (stupid == true)
        {
            gameObject.GetComponent<SpriteRenderer>().color = Color.red;
        }
    }

    /// <summary>
    /// Destroying a boss power, including on a scene unload, shows the how-to canvas and starts its
    /// timer. This needs HowToUsePower_Canvas to be active in the scene at that moment.
    /// </summary>
    void OnDestroy()
    {
        if (bossPower == true)
        {
            GameObject bossPowerCanvas = GameObject.Find("HowToUsePower_Canvas");
            bossPowerCanvas.GetComponent<Canvas>().enabled = true;
            // beginTimer is a public flag on howToCanvasScript. Setting it to true right after
            // enabling the canvas is the only signal this pickup sends.
            bossPowerCanvas.GetComponent<howToCanvasScript>().beginTimer = true;
        }
    }
}
