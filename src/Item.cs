/*
 * Base component for board items. It holds combat stats copied from a template item, fires Bullet
 * objects at the nearest monster on timers, and handles NGUI press, click and drag locking.
 * setStatOrg rebuilds the stats from itemOrg, and updateUpgrade adds the current upgrade bonus on
 * top. The two attack timers only advance when their update methods are called, and targets come
 * from GameMNG.listMonster.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public Monster monsterTarget;
    public string spriteName = string.Empty;
    public string strNameKo = string.Empty;
    public string strNameEn = string.Empty;
    public int nPrice;
    public float nAttack;
    public float fAttackSpeed;
    public float fDefence;
    public float fCriticalRate;
    public float fCriticalDamage;
    public float fPenetrate;
    public float fVampiric;
    public float fSkillCooldown;
    public float fHP;
    public float fMP;
    public float fHpRegen;
    public float fMpRegen;
    /// <summary>
    /// Attack gained per upgrade level of the line named by mType; see updateUpgrade.
    /// </summary>
    public float nUpgradeAttack;

    public float fBossDamage;
    public float fSlow;
    /// <summary>
    /// Value passed to Bullet.init by the extra shot fired every five seconds; zero turns that shot
    /// off.
    /// </summary>
    public float fAdditionalFiveSeconds;
    public float fSplash;
    public float fReflect;
    public float fDeath;
    public float fNoDamage;
    public float fCriticalMpRegen;
    public float fDotDamage;

    public int nTier = 1;
    public BtnUpgrade.TypeUpgrade mType;
    /// <summary>
    /// fUpdate counts toward the next normal shot and fUpdateAdditional toward the five-second
    /// extra shot. Each is reset only when a bullet is actually created.
    /// </summary>
    float fUpdate;
    float fUpdateAdditional;

    /// <summary>
    /// Template item this instance was made from. setStatOrg copies its stats, and missions compare
    /// items by it.
    /// </summary>
    public Item itemOrg;

    protected Place mPlace;
    /// <summary>
    /// Position saved on press so that release can put the sprite back.
    /// </summary>
    Vector3 vecPos = new Vector3(0, 0, 0);


    public void Update()
    {
    }

    /// <summary>
    /// Records the template and price only; stats are not copied until setStatOrg runs.
    /// </summary>
    public virtual void init(Item itemOrg, int nPrice)
    {
        this.itemOrg = itemOrg;
        this.nPrice = nPrice;
    }

    /// <summary>
    /// With fAttackSpeed 2 the timer passes 1 after about 0.5 seconds. If there is no monster to
    /// target, no bullet is made and the timer is not reset, so a shot fires as soon as one
    /// appears.
    /// </summary>
    public virtual void updateAttack()
    {
        fUpdate += Time.deltaTime * fAttackSpeed;
        if (fUpdate > 1)
        {
            if (monsterTarget == null)
            {
                setTarget();
            }
            makeBullet();
        }
    }
    public void updateAdditionalAttack()
    {
        if(fAdditionalFiveSeconds == 0)
        {
            return;
        }
        fUpdateAdditional += Time.deltaTime;
        if (fUpdateAdditional > 5)
        {
            if (monsterTarget == null)
            {
                setTarget();
            }
            makeAdditionalBullet();
        }
    }
    void setTarget()
    {
        // The starting bound of 99 means monsters 99 or more units away are never picked. The
        // strict comparison keeps the earlier monster on a tie, and distance ignores z.
        float fDistance = 99;
        for (int a = 0; a < GameMNG.getInstance().listMonster.Count; a++)
        {
            float fDist = Vector2.Distance(this.gameObject.transform.position, GameMNG.getInstance().listMonster[a].getPosition());
            if (fDistance > fDist)
            {
                fDistance = fDist;
                monsterTarget = GameMNG.getInstance().listMonster[a];
            }
        }
    }
    void makeBullet()
    {
        if (monsterTarget == null)
        {
            return;
        }
        GameObject goBullet = Instantiate(ResourceMNG.getInstance().goBullet) as GameObject;
        goBullet.transform.position = this.gameObject.transform.position;
        goBullet.GetComponent<Bullet>().init(this);
        fUpdate = 0;
    }
    void makeAdditionalBullet()
    {
        if (monsterTarget == null)
        {
            return;
        }
        GameObject goBullet = Instantiate(ResourceMNG.getInstance().goBullet) as GameObject;
        goBullet.transform.position = this.gameObject.transform.position;
        goBullet.GetComponent<Bullet>().init(this, fAdditionalFiveSeconds);
        fUpdateAdditional = 0;
    }

    public Item getOrg()
    {
        return itemOrg;
    }
    public string getSpriteName()
    {
        return spriteName;
    }

    public void setPlace(Place place)
    {
        mPlace = place;
    }

    public Place getPlace()
    {
        return mPlace;
    }

    /// <summary>
    /// NGUI press handler. While held, the sprite is raised above the others; on release it snaps
    /// back to where the press began, so dragging never moves the item itself.
    /// </summary>
    void OnPress(bool bPress)
    {
        if (bPress)
        {
            vecPos = this.gameObject.transform.position;
            this.gameObject.GetComponent<UISprite>().depth = 6;
        }
        else
        {
            this.gameObject.transform.position = vecPos;
            this.gameObject.GetComponent<UISprite>().depth = 5;
        }
    }

    public void click()
    {
        GameMNG.getInstance().setItemInfo(this);
    }

    /// <summary>
    /// Locking turns off the collider, so the item receives no more presses or drops, and fades it
    /// to half alpha. Unlocking restores both.
    /// </summary>
    public void setDraggable(bool bDraggable)
    {
        if (bDraggable)
        {
            this.gameObject.GetComponent<BoxCollider>().enabled = true;
            this.gameObject.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 1);
            this.gameObject.GetComponent<UIButton>().pressed = new Color(1, 1, 1, 1);
        }
        else
        {
            this.gameObject.GetComponent<BoxCollider>().enabled = false;
            this.gameObject.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 0.5f);
            this.gameObject.GetComponent<UIButton>().pressed = new Color(1, 1, 1, 0.5f);
        }
    }

    /// <summary>
    /// Resets every combat stat to the template's values, so itemOrg must be set. Price, tier, type
    /// and names are not copied.
    /// </summary>
    public void setStatOrg()
    {
        nAttack = itemOrg.nAttack;
        fAttackSpeed = itemOrg.fAttackSpeed;
        fDefence = itemOrg.fDefence;
        fCriticalRate = itemOrg.fCriticalRate;
        fCriticalDamage = itemOrg.fCriticalDamage;
        fPenetrate = itemOrg.fPenetrate;
        fVampiric = itemOrg.fVampiric;
        fSkillCooldown = itemOrg.fSkillCooldown;
        fHP = itemOrg.fHP;
        fMP = itemOrg.fMP;
        fHpRegen = itemOrg.fHpRegen;
        fMpRegen = itemOrg.fMpRegen;
        nUpgradeAttack = itemOrg.nUpgradeAttack;
        fBossDamage = itemOrg.fBossDamage;
        fSlow = itemOrg.fSlow;
        fAdditionalFiveSeconds = itemOrg.fAdditionalFiveSeconds;
        fSplash = itemOrg.fSplash;
        fReflect = itemOrg.fReflect;
        fDeath = itemOrg.fDeath;
        fNoDamage = itemOrg.fNoDamage;
        fCriticalMpRegen = itemOrg.fCriticalMpRegen;
        fDotDamage = itemOrg.fDotDamage;
    }

    /// <summary>
    /// Resetting first keeps repeated calls from stacking. For example, base nAttack 10,
    /// nUpgradeAttack 2, nLevelCri 4 and type CriType give 18. Every type adds to nAttack, and an
    /// mType matching none leaves the base stats.
    /// </summary>
    public void updateUpgrade()
    {
        setStatOrg();
        if (mType == BtnUpgrade.TypeUpgrade.AttackType)
        {
            nAttack += (nUpgradeAttack * GameMNG.getInstance().upgradeMNG.nLevelAttack);
        }
        else if (mType == BtnUpgrade.TypeUpgrade.CriType)
        {
            nAttack += (nUpgradeAttack * GameMNG.getInstance().upgradeMNG.nLevelCri);
        }
        else if (mType == BtnUpgrade.TypeUpgrade.SpeedType)
        {
            nAttack += (nUpgradeAttack * GameMNG.getInstance().upgradeMNG.nLevelSpeed);
        }
        else if (mType == BtnUpgrade.TypeUpgrade.DefType)
        {
            nAttack += (nUpgradeAttack * GameMNG.getInstance().upgradeMNG.nLevelDef);
        }
        else if (mType == BtnUpgrade.TypeUpgrade.UtilType)
        {
            nAttack += (nUpgradeAttack * GameMNG.getInstance().upgradeMNG.nLevelUtil);
        }
    }

    /// <summary>
    /// Same bonus as updateUpgrade, without changing any stats; returns 0 for an mType outside the
    /// five upgrade lines.
    /// </summary>
    public float getUpgradeAttack()
    {
        if (mType == BtnUpgrade.TypeUpgrade.AttackType)
        {
            return (nUpgradeAttack * GameMNG.getInstance().upgradeMNG.nLevelAttack);
        }
        else if (mType == BtnUpgrade.TypeUpgrade.CriType)
        {
            return (nUpgradeAttack * GameMNG.getInstance().upgradeMNG.nLevelCri);
        }
        else if (mType == BtnUpgrade.TypeUpgrade.SpeedType)
        {
            return (nUpgradeAttack * GameMNG.getInstance().upgradeMNG.nLevelSpeed);
        }
        else if (mType == BtnUpgrade.TypeUpgrade.DefType)
        {
            return (nUpgradeAttack * GameMNG.getInstance().upgradeMNG.nLevelDef);
        }
        else if (mType == BtnUpgrade.TypeUpgrade.UtilType)
        {
            return (nUpgradeAttack * GameMNG.getInstance().upgradeMNG.nLevelUtil);
        }
        return 0;
    }

    /// <summary>
    /// Maps tiers 1 to 6 to these names and any other tier to string.Empty.
    /// </summary>
    public string getTierText()
    {
        string strTier = string.Empty;
        if(nTier == 1)
        {
            strTier = "bronzeTier";
        }
        else if (nTier == 2)
        {
            strTier = "silverTier";
        }
        else if (nTier == 3)
        {
            strTier = "goldTier";
        }
        else if (nTier == 4)
        {
            strTier = "platinumTier";
        }
        else if (nTier == 5)
        {
            strTier = "diamondTier";
        }
        else if (nTier == 6)
        {
            strTier = "masterTier";
        }
        return strTier;
    }
}
