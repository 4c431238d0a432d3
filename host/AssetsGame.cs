// The Game scene's assets: items and recipes up to tier 6, the six monsters and their death
// effects, the hit effects, bullets, RP box, sound, damage-number and popup prefabs, and the
// champions' skill prefabs, gathered in kept ResourceMNG, CombinationMNG and ChampionMNG prefabs.
using System.Collections.Generic;
using UnityEngine;
using TypeUpgrade = BtnUpgrade.TypeUpgrade;

public static partial class Assets
{
    /// <summary>Every item prefab, tier by tier; the tier-6 ones are the final items.</summary>
    public static List<Item> listItem;
    /// <summary>
    /// Filled at the end of buildItems with the tier-6 items, which come to eight: Sunblade,
    /// Soulmark, Galebow, Archstaff, Aegis, Twinfang, Stormguard and Runeblade.
    /// </summary>
    public static List<Item> listFinalItem;
    public static ResourceMNG resourceMNG;
    public static CombinationMNG combinationMNG;
    public static ChampionMNG championMNG;
    public static GameObject prefabNumberDamage;
    public static GameObject prefabMissionInfo;
    public static GameObject prefabPopupRpGold;
    public static GameObject prefabItemSprite;

    /// <summary>The monsters' loop: the spawn point, then the corners they walk.</summary>
    static readonly Vector3[] arrLoop =
    {
        new Vector3(-2.4f, 3.28f, 0f), new Vector3(-2.4f, 0.68f, 0f), new Vector3(1.93f, 0.68f, 0f),
        new Vector3(1.93f, 3.03f, 0f), new Vector3(-2.4f, 3.03f, 0f),
    };

    /// <summary>
    /// The order matters. resourceMNG and combinationMNG must exist before buildItems, because made
    /// adds a recipe to combinationMNG.listCombination and buildItems fills resourceMNG's item
    /// lists. buildMonsters and buildEffects also write into resourceMNG. championMNG is created
    /// only later, inside buildSkills.
    /// </summary>
    static partial void buildGame()
    {
        resourceMNG = Build.prefab("ResourceMNG").AddComponent<ResourceMNG>();
        combinationMNG = Build.prefab("CombinationMNG").AddComponent<CombinationMNG>();
        // made calls Add on this list for every recipe, so it has to be created before buildItems
        // runs.
        combinationMNG.listCombination = new List<Combination>();
        buildItems();
        buildMonsters();
        buildEffects();
        buildSkills();
    }

    /// <summary>
    /// Finds the item by its GameObject name, which Build.prefab sets to the English name, such as
    /// "Longsword". It is a linear search, returns null when no item matches, and only works after
    /// buildItems has filled listItem.
    /// </summary>
    public static Item item(string strName)
    {
        return listItem.Find(i => i.name == strName);
    }

    /// <summary>
    /// Five tier-one items (one per type) and four more tiers of recipes of two items each, a
    /// higher item and a tier-one one, ending in eight final items; Longsword and Armor need two
    /// of the same item. Between them they set every stat an item has.
    /// </summary>
    static void buildItems()
    {
        // itemPrefab appends every prefab it builds. The list therefore holds the items in
        // creation order: the five tier-one items first, then each recipe item as it is made.
        listItem = new List<Item>();
        // Each tier-one item gets its upgrade type and its nRate here. tierOne fixes its tier at 1
        // and its price at 15.
        ItemTierOne sword = tierOne("Sword", "검", TypeUpgrade.AttackType, 30);
        sword.nAttack = 10; sword.nUpgradeAttack = 2;
        ItemTierOne gloves = tierOne("Gloves", "장갑", TypeUpgrade.CriType, 20);
        gloves.fCriticalRate = 5; gloves.fCriticalDamage = 20; gloves.nUpgradeAttack = 1;
        ItemTierOne dagger = tierOne("Dagger", "단검", TypeUpgrade.SpeedType, 20);
        dagger.fAttackSpeed = 10; dagger.nUpgradeAttack = 1;
        ItemTierOne ring = tierOne("Ring", "반지", TypeUpgrade.UtilType, 15);
        ring.fMP = 20; ring.fMpRegen = 2; ring.nUpgradeAttack = 1;
        ItemTierOne shield = tierOne("Shield", "방패", TypeUpgrade.DefType, 15);
        shield.fDefence = 3; shield.fHP = 100; shield.fHpRegen = 2; shield.nUpgradeAttack = 1;

        // Both ingredients are the same sword, so the tier is max(1, 1) + 1 = 2 and the price is
        // 15 + 15 = 30. The recipe keeps the sword twice.
        Item longsword = made("Longsword", "장검", TypeUpgrade.AttackType, sword, sword);
        longsword.nAttack = 25; longsword.fPenetrate = 5; longsword.nUpgradeAttack = 3;
        Item scope = made("Scope", "조준경", TypeUpgrade.CriType, gloves, sword);
        scope.nAttack = 10; scope.fCriticalRate = 8; scope.fCriticalDamage = 30; scope.nUpgradeAttack = 2;
        Item boots = made("Boots", "신속의 장화", TypeUpgrade.SpeedType, dagger, ring);
        boots.fAttackSpeed = 20; boots.fSlow = 10; boots.nUpgradeAttack = 2;
        Item amulet = made("Amulet", "부적", TypeUpgrade.UtilType, ring, gloves);
        amulet.fSkillCooldown = 10; amulet.fMP = 40; amulet.fCriticalMpRegen = 2; amulet.nUpgradeAttack = 2;
        Item armor = made("Armor", "갑옷", TypeUpgrade.DefType, shield, shield);
        armor.fDefence = 6; armor.fHP = 250; armor.fReflect = 5; armor.nUpgradeAttack = 2;

        // Each step up the sword line adds one tier and another sword's price. Greatsword is tier
        // 3 at 30 + 15 = 45; Warblade then comes to 60 and Dragonblade to 75.
        Item greatsword = made("Greatsword", "대검", TypeUpgrade.AttackType, longsword, sword);
        greatsword.nAttack = 50; greatsword.fVampiric = 2; greatsword.nUpgradeAttack = 4;
        Item rapier = made("Rapier", "레이피어", TypeUpgrade.CriType, scope, gloves);
        rapier.fCriticalRate = 12; rapier.fCriticalDamage = 50; rapier.fDeath = 1; rapier.nUpgradeAttack = 3;
        Item crossbow = made("Crossbow", "석궁", TypeUpgrade.SpeedType, boots, dagger);
        crossbow.fAttackSpeed = 35; crossbow.fSplash = 10; crossbow.nUpgradeAttack = 3;
        Item staff = made("Staff", "지팡이", TypeUpgrade.UtilType, amulet, ring);
        staff.fSkillCooldown = 15; staff.fMpRegen = 6; staff.fDotDamage = 10; staff.nUpgradeAttack = 3;
        Item plate = made("Plate", "판금 갑옷", TypeUpgrade.DefType, armor, shield);
        plate.fDefence = 10; plate.fHP = 500; plate.fNoDamage = 3; plate.nUpgradeAttack = 3;

        // Tier 4: Warblade is max(3, 1) + 1 = 4 and costs 45 + 15 = 60. The other four lines reach
        // tier 4 the same way.
        Item warblade = made("Warblade", "전투 검", TypeUpgrade.AttackType, greatsword, sword);
        warblade.nAttack = 90; warblade.fBossDamage = 20; warblade.nUpgradeAttack = 5;
        Item shadowblade = made("Shadowblade", "그림자 검", TypeUpgrade.CriType, rapier, gloves);
        shadowblade.fCriticalRate = 18; shadowblade.fCriticalDamage = 80; shadowblade.fDeath = 2; shadowblade.nUpgradeAttack = 4;
        Item longbow = made("Longbow", "장궁", TypeUpgrade.SpeedType, crossbow, dagger);
        longbow.fAttackSpeed = 50; longbow.fAdditionalFiveSeconds = 50; longbow.nUpgradeAttack = 4;
        Item orb = made("Orb", "보주", TypeUpgrade.UtilType, staff, ring);
        orb.fSkillCooldown = 20; orb.fMP = 100; orb.fCriticalMpRegen = 4; orb.nUpgradeAttack = 4;
        Item bulwark = made("Bulwark", "방벽", TypeUpgrade.DefType, plate, shield);
        bulwark.fDefence = 15; bulwark.fHP = 900; bulwark.fReflect = 10; bulwark.nUpgradeAttack = 4;

        // Tier 5 closes each single line. Dragonblade is priced 60 + 15 = 75, and Reaper,
        // Stormbow, Sceptre and Fortress also come to tier 5.
        Item dragonblade = made("Dragonblade", "용검", TypeUpgrade.AttackType, warblade, sword);
        dragonblade.nAttack = 150; dragonblade.fBossDamage = 40; dragonblade.fPenetrate = 10; dragonblade.nUpgradeAttack = 6;
        Item reaper = made("Reaper", "사신의 낫", TypeUpgrade.CriType, shadowblade, gloves);
        reaper.fCriticalRate = 25; reaper.fCriticalDamage = 120; reaper.fDeath = 3; reaper.nUpgradeAttack = 5;
        Item stormbow = made("Stormbow", "폭풍 활", TypeUpgrade.SpeedType, longbow, dagger);
        stormbow.fAttackSpeed = 80; stormbow.fAdditionalFiveSeconds = 100; stormbow.fSplash = 15; stormbow.nUpgradeAttack = 5;
        Item sceptre = made("Sceptre", "홀", TypeUpgrade.UtilType, orb, ring);
        sceptre.fSkillCooldown = 25; sceptre.fMpRegen = 12; sceptre.fDotDamage = 25; sceptre.nUpgradeAttack = 5;
        Item fortress = made("Fortress", "요새 방패", TypeUpgrade.DefType, bulwark, shield);
        fortress.fDefence = 20; fortress.fHP = 1500; fortress.fHpRegen = 10; fortress.fNoDamage = 5; fortress.nUpgradeAttack = 5;

        // Tier 6 along the sword line: Sunblade is max(5, 1) + 1 = 6 and costs 75 + 15 = 90.
        Item sunblade = made("Sunblade", "태양검", TypeUpgrade.AttackType, dragonblade, sword);
        sunblade.nAttack = 300; sunblade.fBossDamage = 80; sunblade.fPenetrate = 20; sunblade.fVampiric = 10; sunblade.nUpgradeAttack = 10;
        Item soulmark = made("Soulmark", "영혼의 표식", TypeUpgrade.CriType, reaper, gloves);
        soulmark.fCriticalRate = 35; soulmark.fCriticalDamage = 200; soulmark.fDeath = 5; soulmark.nUpgradeAttack = 8;
        Item galebow = made("Galebow", "질풍의 활", TypeUpgrade.SpeedType, stormbow, dagger);
        galebow.fAttackSpeed = 150; galebow.fAdditionalFiveSeconds = 200; galebow.fSplash = 25; galebow.fSlow = 20; galebow.nUpgradeAttack = 8;
        Item archstaff = made("Archstaff", "대마법 지팡이", TypeUpgrade.UtilType, sceptre, ring);
        archstaff.fSkillCooldown = 35; archstaff.fMP = 300; archstaff.fMpRegen = 25; archstaff.fDotDamage = 50; archstaff.fCriticalMpRegen = 8; archstaff.nUpgradeAttack = 8;
        Item aegis = made("Aegis", "이지스", TypeUpgrade.DefType, fortress, shield);
        aegis.fDefence = 30; aegis.fHP = 3000; aegis.fHpRegen = 30; aegis.fReflect = 20; aegis.fNoDamage = 10; aegis.nUpgradeAttack = 8;
        // This and the next two recipes join two tier-5 items rather than a tier-5 item and a
        // tier-one one. Twinfang is max(5, 5) + 1 = 6 and costs 75 + 75 = 150.
        Item twinfang = made("Twinfang", "쌍송곳니", TypeUpgrade.AttackType, dragonblade, reaper);
        twinfang.nAttack = 200; twinfang.fCriticalRate = 20; twinfang.fCriticalDamage = 150; twinfang.nUpgradeAttack = 10;
        Item stormguard = made("Stormguard", "폭풍 수호자", TypeUpgrade.DefType, stormbow, fortress);
        stormguard.fAttackSpeed = 100; stormguard.fDefence = 20; stormguard.fHP = 2000; stormguard.fSlow = 30; stormguard.nUpgradeAttack = 8;
        Item runeblade = made("Runeblade", "룬 검", TypeUpgrade.UtilType, sceptre, dragonblade);
        runeblade.nAttack = 200; runeblade.fSkillCooldown = 30; runeblade.fMP = 200; runeblade.fDotDamage = 40; runeblade.nUpgradeAttack = 10;

        // This runs only after every item exists, so the search sees all of them. Any new recipe
        // that reaches tier 6 joins this list automatically.
        listFinalItem = listItem.FindAll(i => i.nTier == 6);
        // resourceMNG keeps GameObjects rather than Item components. Both of its lists follow
        // listItem's creation order.
        resourceMNG.listItem = listItem.ConvertAll(i => i.gameObject);
        // These are the five tier-one prefabs: Sword, Gloves, Dagger, Ring and Shield.
        resourceMNG.listItemTierOne = listItem.FindAll(i => i.nTier == 1).ConvertAll(i => i.gameObject);
    }

    static ItemTierOne tierOne(string strName, string strKo, TypeUpgrade mType, int nRate)
    {
        // The prefab is built through the same path as recipe items, so it too ends up in listItem
        // with itemOrg pointing to itself.
        ItemTierOne item = itemPrefab<ItemTierOne>(strName, strKo, mType, 1);
        item.nRate = nRate;
        // Every tier-one item costs 15. made sums these prices, so each recipe item's price is 15
        // times the number of tier-one items under it.
        item.nPrice = 15;
        return item;
    }

    /// <summary>An item made by a recipe: one tier above its highest ingredient, priced at their sum.</summary>
    static Item made(string strName, string strKo, TypeUpgrade mType, params Item[] arrItem)
    {
        // Both start at zero. A call with no ingredients would therefore give a tier-1 item priced
        // 0.
        int nTier = 0;
        int nPrice = 0;
        foreach (Item ingredient in arrItem)
        {
            // The tier comes from the highest ingredient tier, not from the number of ingredients.
            nTier = System.Math.Max(nTier, ingredient.nTier);
            nPrice += ingredient.nPrice;
        }
        Item item = itemPrefab<Item>(strName, strKo, mType, nTier + 1);
        item.nPrice = nPrice;
        // The recipe is its own prefab, named "Recipe" plus the item name. It holds the
        // ingredients in argument order, duplicates included, together with the finished item.
        Combination combination = Build.prefab("Recipe" + strName).AddComponent<Combination>();
        combination.listItem = new List<Item>(arrItem);
        combination.itemDone = item;
        combinationMNG.listCombination.Add(combination);
        return item;
    }

    /// <summary>An item: sprite, collider and a button running Item.click; its own itemOrg.</summary>
    static T itemPrefab<T>(string strName, string strKo, TypeUpgrade mType, int nTier) where T : Item
    {
        GameObject go = Build.prefab(strName);
        // The sprite name is "item" plus the English name. The button uses that same name as its
        // normal sprite, and the item stores it in spriteName.
        UISprite sprite = go.AddComponent<UISprite>();
        sprite.spriteName = "item" + strName;
        // Without this collider the button could not be tapped. Commands.tap returns "is disabled"
        // when the collider is switched off.
        go.AddComponent<BoxCollider>();
        T item = go.AddComponent<T>();
        UIButton button = go.AddComponent<UIButton>();
        button.normalSprite = sprite.spriteName;
        // A tap on the button calls the method named "click" on this item component.
        button.onClick.Add(new EventDelegate(item, "click"));
        item.spriteName = sprite.spriteName;
        item.strNameEn = strName;
        item.strNameKo = strKo;
        item.mType = mType;
        item.nTier = nTier;
        // itemOrg points at the prefab itself, the same pattern champion uses with mOrg.
        item.itemOrg = item;
        listItem.Add(item);
        return item;
    }

    /// <summary>One monster per wave type (Boss = 5) with its hp bar, slow and dot marks, and its death effect.</summary>
    static void buildMonsters()
    {
        resourceMNG.listPrefabMinion = new List<GameObject>();
        resourceMNG.listPrefabMinionDead = new List<GameObject>();
        // The loop walks the wave types from Normal to Boss inclusive, which relies on their
        // values being consecutive. Index i of listPrefabMinion and of listPrefabMinionDead
        // therefore belong to the same type.
        for (WaveData.Type type = WaveData.Type.Normal; type <= WaveData.Type.Boss; type++)
        {
            // The prefab name uses the enum's name, such as "MonsterBoss".
            Monster monster = Build.prefab("Monster" + type).AddComponent<Monster>();
            monster.gameObject.AddComponent<Animator>();
            monster.gameObject.AddComponent<AnimSpeed>();
            monster.spriteHp = Build.add<SpriteRenderer>("Hp", monster.gameObject);
            // The slow and dot marks are children created inactive, so a monster starts with
            // neither shown.
            monster.goEffectSlow = Build.obj("EffectSlow", monster.gameObject, false);
            monster.goEffectDot = Build.obj("EffectDot", monster.gameObject, false);
            monster.listEffectDamage = new List<GameObject>();
            resourceMNG.listPrefabMinion.Add(monster.gameObject);
            // The death effect is its own prefab and is removed 0.5 s after it appears.
            resourceMNG.listPrefabMinionDead.Add(effect("Dead" + type, 0.5f));
        }
        resourceMNG.prefabMonsterBullet = Build.prefab("MonsterBullet");
        resourceMNG.prefabMonsterBullet.AddComponent<BulletMonster>();
    }

    static void buildEffects()
    {
        // This is the shared Normal bullet, separate from each champion's own bullets.
        resourceMNG.goBullet = bullet("Bullet", Bullet.Type.Normal);
        // The damage and critical hits are particle effects. The other effects here are timed ones
        // that go away after 0.3 to 0.5 s.
        resourceMNG.prefabEffectDamage = particle("EffectDamage");
        resourceMNG.prefabEffectCritical = particle("EffectCritical");
        resourceMNG.prefabEffectSplash = effect("EffectSplash", 0.3f);
        resourceMNG.prefabEffectChampDamage = effect("EffectChampDamage", 0.3f);
        resourceMNG.prefabNoDamage = effect("EffectNoDamage", 0.5f);
        resourceMNG.prefabInstantDeath = effect("EffectInstantDeath", 0.5f);
        resourceMNG.prefabGoldDouble = effect("EffectGoldDouble", 0.5f);

        GameObject goBox = Build.prefab("RpBox");
        // The box uses a 2D collider, so Commands.tap also sends it OnMouseDown, the only tap path
        // for objects with a Collider2D.
        goBox.AddComponent<RpBox>().coll = goBox.AddComponent<BoxCollider2D>();
        resourceMNG.prefabRpBox = goBox;

        resourceMNG.prefabAudioSourceHit = Build.prefab("AudioSourceHit");
        resourceMNG.prefabAudioSourceHit.AddComponent<AudioSource>();
        resourceMNG.prefabAudioSourceHit.AddComponent<AudioSourceDestoryer>();

        prefabNumberDamage = Build.prefab("NumberDamage");
        prefabNumberDamage.AddComponent<NumberDamage>();
        // The damage number's text sits on a child label named "Label".
        Build.label("Label", prefabNumberDamage);

        PopupMissionClear popupMission = Build.prefab("PopupMissionClear").AddComponent<PopupMissionClear>();
        // UILocalize is added to the mission label, but no key is set here.
        popupMission.mLocalize = Build.label("LabelMission", popupMission.gameObject).gameObject.AddComponent<UILocalize>();
        popupMission.labelReward = Build.label("LabelReward", popupMission.gameObject);
        // nType 0 marks the mission popup and 1 marks the RP-gold popup. Both are removed 2 real
        // seconds after they appear.
        prefabMissionInfo = popup(popupMission.gameObject, 0);

        PopupRpGold popupGold = Build.prefab("PopupRpGold").AddComponent<PopupRpGold>();
        // Build.localized fills the label with the localized "rpGold" text and sets the same key
        // on its UILocalize.
        popupGold.mLocalize = Build.localized("LabelRpGold", popupGold.gameObject, "rpGold").GetComponent<UILocalize>();
        popupGold.labelReward = Build.label("LabelReward", popupGold.gameObject);
        prefabPopupRpGold = popup(popupGold.gameObject, 1);

        // The item menu of PnlItemSelect, built by Combination.getMenu.
        resourceMNG.prefabItemMenu = Build.prefab("ItemMenu");
        // The menu's btn is a BtnMakeCombination placed on a child object of the menu.
        resourceMNG.prefabItemMenu.AddComponent<ListItemMenu>().btn = Build.add<BtnMakeCombination>("BtnMakeCombination", resourceMNG.prefabItemMenu);
        prefabItemSprite = Build.prefab("ItemSprite");
        prefabItemSprite.AddComponent<UISprite>();
        resourceMNG.prefabCombineBtn = Build.prefab("BtnCombine");
        resourceMNG.prefabCombineBtn.AddComponent<UISprite>().spriteName = "Btn_Combine";
    }

    /// <summary>
    /// The skill prefabs ChampionMNG names: Teemo's dart and mushroom, Ezreal's shot and spin,
    /// Heimerdinger's missile and turret, Kog'Maw's spin and strike. The spins go once round the
    /// monsters' loop, as their animation does, and then hide.
    /// </summary>
    static void buildSkills()
    {
        championMNG = Build.prefab("ChampionMNG").AddComponent<ChampionMNG>();
        championMNG.goTeemoDart = skillBullet("TeemoDart");
        championMNG.goMushroom = Build.prefab("Mushroom");
        championMNG.goMushroom.AddComponent<MushroomTeemo>();
        championMNG.goMushroom.AddComponent<Animator>();

        championMNG.goEzrealSkillBullet = skillBullet("EzrealSkillBullet");
        // The spin prefabs go once round arrLoop in 2.5 s of game time and then send
        // ActiveFalseObj.
        championMNG.goEzrealSkillUlt = spin<SkillSpinAttack>("EzrealSpin");

        championMNG.goHeimerdingerMissile = skillBullet("HeimerdingerMissile");
        SkillDingerTurret turret = Build.prefab("HeimerdingerTurret").AddComponent<SkillDingerTurret>();
        // Animator here is not Unity's component. Its fStateLength is set as shown.
        turret.gameObject.AddComponent<Animator>().fStateLength = 0.5f;
        // The turret fires AdditionalDamage bullets, and the turret itself carries
        // fAdditionalFiveSeconds = 30.
        turret.goBulletNormal = bullet("TurretBullet", Bullet.Type.AdditionalDamage);
        turret.fAdditionalFiveSeconds = 30;
        turret.mSoundHit = new AudioClip("HitTurret", 0.3f);
        championMNG.goHeimerdingerturret = turret.gameObject;

        championMNG.prefabKogmawSkill1 = spin<SkillKogmaw1>("KogmawSpin");
        championMNG.prefabKogmawSkill2 = Build.prefab("KogmawStrike");
        championMNG.prefabKogmawSkill2.AddComponent<SkillKogmaw2>();
        // Like the effects, the strike is removed by its timed destroyer, here after 2 s.
        championMNG.prefabKogmawSkill2.AddComponent<AudioSourceDestoryer>().fUpdate = 2f;
    }

    /// <summary>
    /// A skill shot: it hits once with the damage and penetrate its skill gives it (a dot only
    /// when fDot is set), hides and lingers while its hit sound plays.
    /// </summary>
    static GameObject skillBullet(string strName)
    {
        BulletDart dart = Build.prefab(strName).AddComponent<BulletDart>();
        dart.gameObject.AddComponent<AudioSource>();
        // The visible part is a child named "Render", kept in listRender.
        dart.listRender = new List<GameObject> { Build.obj("Render", dart.gameObject) };
        return dart.gameObject;
    }

    static GameObject spin<T>(string strName) where T : SkillSpinAttack
    {
        GameObject go = Build.prefab(strName);
        go.AddComponent<T>();
        go.AddComponent<ActiveFalse>();
        ClipEvent clip = go.AddComponent<ClipEvent>();
        // Because bGameTime is set, the 2.5 s stretches or shrinks with GameMNG.fPlaySpeed. At
        // speed 2 the loop takes 1.25 real seconds.
        clip.fLength = 2.5f;
        clip.bGameTime = true;
        // All spins share the one path array; ClipEvent only reads it.
        clip.arrPath = arrLoop;
        clip.strEvent = "ActiveFalseObj";
        return go;
    }

    /// <summary>A popup that its clip's end event (PopupDestroyer.destroy) removes after 2 s.</summary>
    static GameObject popup(GameObject go, int nType)
    {
        go.AddComponent<PopupDestroyer>().nType = nType;
        ClipEvent clip = go.AddComponent<ClipEvent>();
        // bGameTime stays false, so popups last 2 real seconds at any play speed. With no arrPath
        // they do not move.
        clip.fLength = 2f;
        clip.strEvent = "destroy";
        return go;
    }

    /// <summary>A short effect that the game's timed destroyer removes after fTime seconds.</summary>
    static GameObject effect(string strName, float fTime)
    {
        GameObject go = Build.prefab(strName);
        go.AddComponent<AudioSourceDestoryer>().fUpdate = fTime;
        return go;
    }

    /// <summary>A hit effect that EffectDamage hides once its particles die out.</summary>
    static GameObject particle(string strName)
    {
        GameObject go = Build.prefab(strName);
        ParticleSystem particle = go.AddComponent<ParticleSystem>();
        // The particle duration is set to 0.3 s.
        particle.duration = 0.3f;
        go.AddComponent<EffectDamage>().particle = particle;
        return go;
    }
}

/// <summary>
/// Stands in for a prefab's animation clip: it plays fLength seconds (of game time when
/// bGameTime), carries the object along arrPath meanwhile when one is given, then sends its end
/// event strEvent to the object, as a Unity animation event does.
/// </summary>
public class ClipEvent : MonoBehaviour
{
    public float fLength = 1f;
    public bool bGameTime;
    public string strEvent;
    public Vector3[] arrPath;
    /// <summary>
    /// fTime is never reset. Once the end event has been sent, the component is disabled, so the
    /// clip plays and fires only once.
    /// </summary>
    private float fTime;

    void Update()
    {
        // When bGameTime is set, time runs at GameMNG.fPlaySpeed times real time.
        fTime += Time.deltaTime * (bGameTime ? GameMNG.fPlaySpeed : 1);
        if (arrPath != null)
        {
            // The clip's progress is spread over the legs between points. With arrLoop's 5 points
            // (4 legs), fLength 2.5 and fTime 1.0, fLeg = 0.4 × 4 = 1.6. That gives leg 1 at 60%
            // of the way from point 1 to point 2. arrPath needs at least two points.
            float fLeg = Mathf.Min(fTime / fLength, 1f) * (arrPath.Length - 1);
            // At the end fLeg reaches 4, so the leg is clamped to 3 with fraction 1, which lands
            // exactly on the last point.
            int nLeg = System.Math.Min((int)fLeg, arrPath.Length - 2);
            Vector3 vecFrom = arrPath[nLeg];
            transform.position = vecFrom + (arrPath[nLeg + 1] - vecFrom) * (fLeg - nLeg);
        }
        if (fTime >= fLength)
        {
            // Disabling first stops Update, so the event is sent only once even though fTime stays
            // past fLength.
            enabled = false;
            gameObject.SendMessage(strEvent);
        }
    }
}
