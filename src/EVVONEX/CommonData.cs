/*
 * Defines the data shapes for the game's table rows and the enums that name codes stored in them.
 * None of these types has any behavior. Every tbl_ struct starts with a bool hasValue and then an
 * int index, and a default-constructed row has hasValue false. Many rows carry a nextID, and many
 * keep localized text as stringID_ fields beside a raw string. Row columns that hold enum-like
 * codes are declared as plain int rather than as the enum types, so code moving between them needs
 * explicit casts.
 */
namespace EVVONEX
{
    /// <summary>
    /// Implicit numbering gives TextOnly 0, ImageOnly 1 and TextImage 2, which are the int values
    /// tbl_Tutorial.type is compared against.
    /// </summary>
    public enum TutorialType : int
    {
        TextOnly = 0,
        ImageOnly,
        TextImage,
    }


    /// <summary>
    /// One tutorial step, holding float positions for an arrow and a description box plus a
    /// rotation about Z for the arrow.
    /// </summary>
    public struct tbl_Tutorial
    {
        public bool hasValue;

        public int index;
        public string name;
        public int stringID_Name;
        public string desc;
        public int stringID_Desc;
        public int NCPresourceID;
        public int resourceID;
        /// <summary>
        /// Plain int rather than TutorialType, so reading it as the enum takes a cast, for example
        /// (TutorialType)2 is TextImage.
        /// </summary>
        public int type;
        public float arrowPosX;
        public float arrowPosY;
        public float arrowRotZ;
        public float descPosX;
        public float descPosY;
        public int nextID;
    }

    /// <summary>
    /// Flat planet row in which columns 7–16 map in order onto Monster01–Monster10: eight monsters,
    /// then a boss, then a bomb.
    /// </summary>
    public struct tbl_Planet2
    {
        public bool hasValue;

        //1 index
        //2 스트링 id(이름)
        //3 스트링 id(라벨)
        //4 아이콘
        //5 hp
        //6 다음 index id
        //7~16 몬스터(8)+보스몬스터(1)+폭탄(1) 리소스 아이디

        public int index;
        public int stringID_Name;
        public int stringID_Desc;
        public int icon;
        public int hp;
        public int nextID;
        /// <summary>
        /// Ten separate fields instead of an array, so one column goes to each field by name.
        /// </summary>
        public int Monster01;
        public int Monster02;
        public int Monster03;
        public int Monster04;
        public int Monster05;
        public int Monster06;
        public int Monster07;
        public int Monster08;
        public int Monster09;
        public int Monster10;
    }

    /// <summary>
    /// Pairs a resource ID with its HP, so that one element of tbl_Planet.Monster carries the
    /// matching values from columns 7 and 8.
    /// </summary>
    public struct Monster
    {
        public int ResourceID;
        public int HP;
    }

    public struct tbl_Planet
    {
        public bool hasValue;

        //1 index
        //2 스트링 id(이름)
        //3 스트링 id(라벨)
        //4 아이콘
        //5 hp
        //6 다음 index id

        //7 일반몬스터(3)+보스몬스터(1)+폭탄(1) 리소스 아이디
        //8 일반몬스터(3)+보스몬스터(1)+폭탄(1) 리소스 아이디의 HP

        //9 최하 드랍 골드
        //10 최대 드랍 골드

        public int index;
        public int stringID_Name;
        public int stringID_Desc;
        public int icon;
        public int hp;
        public int nextID;
        /// <summary>
        /// This is an array, which is a reference type, so copying a tbl_Planet copies the
        /// reference and both copies share the same elements. The column comments describe three
        /// normal monsters, a boss and a bomb, but the struct does not fix the length.
        /// </summary>
        public Monster[] Monster;

        /// <summary>
        /// Minimum and maximum drop gold, taken from columns 9 and 10.
        /// </summary>
        public int lootMin;
        public int lootMax;

        public int randomBoxID;
        public int spaceResourceID;

        public int bossRandomBoxID;
    }

    /// <summary>
    /// Here language is a bare string array, unlike tbl_StringCommon, which wraps each entry in
    /// StringCommon.
    /// </summary>
    public struct tbl_StringSystem
    {
        public bool hasValue;

        public int index;
        public string[] language;
    }


    public enum FadeType : int
    {
        In = 0,
        Out,
        OutIn
    }

    /// <summary>
    /// Numbering starts at 1, so 0, the default value of any field of this type, matches no named
    /// member.
    /// </summary>
    public enum BulletDemageType : int
    {
        Normal = 1,
        Critial = 2,
        Gold = 3
    }

    /// <summary>
    /// Explicit values run 0–16, and None and MAX then follow implicitly as 17 and 18.
    /// </summary>
    public enum eLanguage
    {
        Korean = 0,
        English = 1,
        Chinese_Simplified = 2,
        Chinese_Traditional = 3,
        Japanese = 4,
        Russian = 5,
        German = 6,
        Spanish = 7,
        French = 8,
        Italian = 9,
        Portuguese = 10,
        Indonesian = 11,
        Hindi = 12,
        Thai = 13,
        Vietnamese = 14,
        Turkish = 15,
        Chinese = 16,
        None,
        MAX,
    }


    /// <summary>
    /// Implicit values run from 0 (IncAttackPower) to 6 (UsePlasmaSkill), so inserting a member in
    /// the middle shifts every later value.
    /// </summary>
    public enum MissionType : int
    {
        IncAttackPower = 0, //공격력 업그레이드
        UseDrone,           //드론 구매하여 투하(2분)
        KillMonster,        //몬스터 처부수기
        GetItems,           //아이템 획득
        UseDualSkill,      //듀얼스킬 구매
        Exploration,        //탐사 시작
        UsePlasmaSkill,    //플라즈마 스킬 구매
    }


    /// <summary>
    /// Starts at 1, so the unset value 0 names no subtype.
    /// </summary>
    public enum ItemSubType
    {
        InitAttack = 1,
        IncAttack = 2,
        IncProduceMTapTime = 3,
        IncProduceATapTime = 4,
        IncProduceAllTime = 5,
        IncRate = 6,
        ProductAtOnceMTapAmount = 7,
        ProductAtOnceATapAmount = 8,
        ProductAtOnceAllAmount = 9,
    }

    /// <summary>
    /// Values are grouped by tens: coupons 11–14, RandomBox and Pakage 21–22, Collection 31,
    /// AutoClick 41, the two buffs 51–52, and SupplyShip 61.
    /// </summary>
    public enum ItemType
    {
        GoldCoupon = 11,
        JewelCoupon = 12,
        CoinCoupon = 13,
        GoldCouponFromMonster = 14,
        RandomBox = 21,
        Pakage = 22,
        Collection = 31,
        AutoClick = 41,
        Buff_battleship_damage = 51,
        Buff_dron_damage = 52,
        SupplyShip = 61,
    }

    /// <summary>
    /// Starts at 1, leaving 0 without a name.
    /// </summary>
    public enum Currency : int
    {
        ByGlod = 1,
        ByJewel = 2,
        ByCoin = 3,
        ByCash = 4,
        ByAD = 5,
    }


    /// <summary>
    /// Implicit numbering gives 0 through 14, ending at IncAllAttackTime, and any insertion shifts
    /// the later values.
    /// </summary>
    public enum Effect : int
    {
        IncAllAttack = 0,
        IncBattleShipDemageRate,
        IncDronDemageRate,
        IncSpecialDemageRate,
        AutoClick,
        IncGodlRate,
        IncJewelRate,
        IncCoinRate,
        IncCreticalDemageRate,
        IncCreaticalProb,
        DecMonsterHPRate,
        DecExpTimeRate,
        IncBattleShipDemagTime,
        IncDronDemageTime,
        IncAllAttackTime,
    }

    public enum BulletType
    {
        Normal = 0,
        Dual,
        AtOnce,
    }

    public enum LabType : int
    {
        GetJewel = 0,
        IncAttackDemage,
        IncBattleShipDemage,
        IncDronAttackTime,
        IncSpecialAttackAmount,
        IncAllDemage,
        IncAutoClick
    }

    /// <summary>
    /// Starts at 1, so BossFail is 2, GoldBossClear 3, GoldBossFail 4, NormalMonsterClear 5 and
    /// RandomMonster 6.
    /// </summary>
    public enum ResultMode : int
    {
        BossClear = 1,
        BossFail,
        GoldBossClear,
        GoldBossFail,
        NormalMonsterClear,
        RandomMonster,
    }

    public struct tbl_mission
    {
        public bool hasValue;

        public int index;
        public string name;
        public int stringID_Name;
        public string desc;
        public int stringID_Desc;
        public int resource;
        public int targetValue;
        public int rewardItem;
        public int rewardAmount;
        public int nextID;
        public int GPGSID;
    }

    /// <summary>
    /// Compared with tbl_mission, it has repeatValue and maxValue in place of a single targetValue
    /// and no rewardAmount.
    /// </summary>
    public struct tbl_mission_formula
    {
        public bool hasValue;

        public int index;
        public string name;
        public int stringID_Name;
        public string desc;
        public int stringID_Desc;
        public int resource;
        public int repeatValue;
        public int maxValue;
        public int rewardItem;
        public int nextID;
        public int GPGSID;
    }


    public struct tbl_Skill
    {
        public bool hasValue;

        public int index;
        public int maxLevel;
        public int priceType;
        public int price;
        public int nextID;
        public int unLockLevel;
    }


    public struct tbl_Enchant
    {
        public bool hasValue;

        public int index;
        public string name;
        public int stringID_Name;
        public string desc;
        public int stringID_Desc;
        public int resourceID;
        public int nextID;
        public float upGradEft1;
        public int upGradEft2;
        public int priceType;
        public int reqNum;
    }

    public struct tbl_BattleShip
    {
        public bool hasValue;

        public int index;
        public string name;
        public int stringID_Name;
        public string desc;
        public int stringID_Desc;
        public int traget;
        public int level;
        public int resourceID;
        public int nextID;
    }

    /// <summary>
    /// Same field layout as tbl_BattleShip.
    /// </summary>
    public struct tbl_Monster
    {
        public bool hasValue;

        public int index;
        public string name;
        public int stringID_Name;
        public string desc;
        public int stringID_Desc;
        public int traget;
        public int level;
        public int resourceID;
        public int nextID;
    }

    public struct tbl_Item
    {

        public bool hasValue;

        public int index;       //인덱스
        public string name;         //이름
        public int stringID_Name;   //이름 스트링테이블
        public string desc;     //설명
        public int stringID_Desc;  //설명 스트링테이블
        public int resourceID;      // 리소스아이디

        public int itemType;        //아이템타입
        public int value1;      //아이템 가치
        public int value2;      //아이템 가치
        public int value3;      //아이템 가치
        public int value4;      //아이템 가치
        public int value5;      //아이템 가치

        public int nextID;          //다음 인덱스 아이디

        public int notify;      //알림(1)
        public int notifyType;
        public int priceType;       //가격 종류
        public int price;           //가격(1.0)

        public string prefabName;   //스킬 모델명
    }


    /// <summary>
    /// Each of its two rewards is an int type code paired with a float amount.
    /// </summary>
    public struct tbl_collection
    {
        public bool hasValue;

        public int index;               //인덱스
        public string name;         //이름
        public int stringID_Name;   //이름 스트링테이블
        public string desc;             //설명
        public int stringID_Desc;       //설명 스트링테이블
        public int resource;            //리소스
        public int targetValue;     //반복횟수
        public int type1;          //1보상 타입
        public float value1;         //보상1
        public int type2;               //보상2 타입
        public float value2;        //보상2
        public int nextID;          //다음 인덱스
    }

    public struct tbl_Exploration
    {
        public bool hasValue;

        public int index;               //인덱스
        public string name;         //이름
        public int stringID_Name;   //이름 스트링테이블
        public string desc;             //설명
        public int stringID_Desc;       //설명 스트링테이블
        public int resource;            //리소스
        public int nextID;          //다음 인덱스 아이디

        public int initLevel;           //초기 레벨
        public int maxLevel;            //맥스 레벨

        public int rewarditemID;        //보상 아이템 id
        /// <summary>
        /// Given in seconds, according to the column comment.
        /// </summary>
        public int coolTime;            //개선효과 '쿨타임이 ( ) 초로 감소'
        /// <summary>
        /// Together with unLockLevel, this names another row and the level that row must reach.
        /// </summary>
        public int unLockRefID;     //해금 대상 id
        public int unLockLevel;     //해금 대상의 필요레벨

        public int price;           //가격
    }



    public struct tbl_lab
    {
        public bool hasValue;


        public int index;               //인덱스
        public string name;         //이름
        public int stringID_Name;   //이름 스트링테이블
        public string desc;             //설명
        public int stringID_Desc;       //설명 스트링테이블
        public int resource;						//리소스
        public int nextID;                  //다음 인덱스

        public int initLevel;           //초기 레벨
        public int maxLevel;            //맥시멈 레벨
        public int isActive;            //인포 or 연구

        public int itemType1;               //아이템 1
        public int itemValue1;               //아이템 가치 1
        public int itemValue2;               //아이템 가치 2
        public int itemValue3;               //아이템 가치 3
        public int itemValue4;               //아이템 가치 4
        public int itemValue5;               //아이템 가치 5

        public int coolTime;        //쿨타임
        public int duration;        //지속시간
        public float attackSpeed;

        public float costInit;          //연구비용 시작값
        public float costPower;         //지수

        public int priceType;               //가격 종류
        /// <summary>
        /// A double, unlike the int prices in the other row types.
        /// </summary>
        public double price;                    //가격

        public int itemType;
        public int unLockLevel;

        /// <summary>
        /// Declared as bool even though the column comment speaks of 0 or 1, so a 0 in the data
        /// corresponds to false, meaning no gauge.
        /// </summary>
        public bool showGauge; //랩 산출 수치에서 몇%를 flexibleGauge에 표시할 것인지 0 or 1, 0이면 표시 안함
    }

    public struct tbl_Resource
    {
        public bool hasValue;

        public int index;
        public string resource;
    }

    public struct StringCommon
    {
        public string str;
    }

    /// <summary>
    /// Because each entry is indexed by an eLanguage value, the array must be long enough for the
    /// value used; for example, Chinese (16) needs at least 17 entries.
    /// </summary>
    public struct tbl_StringCommon
    {
        public bool hasValue;

        public int index;
        /// <summary>
        /// One string per language, indexed by eLanguage.
        /// </summary>
        public StringCommon[] language;
    }

    public struct RandomItem
    {
        public int itemID;
        public int prob;
    }

    public struct probTable
    {
        public int probMin;
        public int probMax;
        public int itemID;
    }

    /// <summary>
    /// The field RandomItem has the same name as its element type, which C# allows.
    /// </summary>
    public struct tbl_RandomBox
    {
        public bool hasValue;

        public int index;
        public int itmeType;
        public RandomItem[] RandomItem;
    }

    /// <summary>
    /// Slots of playerData._buffInfo.
    /// </summary>
    public enum Buff : int
    {
        damage = 0,
        manual = 1,
    }

    /// <summary>
    /// Slots of playerData._SkillInfo for labs 6001 and 7001.
    /// </summary>
    public enum statSkill : int
    {
        /// <summary>
        /// Values start at 3, so default(statSkill), which is 0, matches no member, and slots 0–2
        /// have no name here.
        /// </summary>
        WeponActive1 = 3,
        WeponActive2 = 4,
    }
}
