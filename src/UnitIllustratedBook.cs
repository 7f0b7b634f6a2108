/*
 * Builds a unit catalogue popup. On Awake it caches labels and sprites from a fixed child
 * hierarchy, fills a table with one entry per unit ID, selects the first entry and then hides
 * itself. Selecting an entry through PickItem moves a highlight square onto it and refreshes three
 * panels from the entry's BaseObj tower: stats; name, race and element; and attack and buff text
 * plus the entry's own description. Every refresh reads the shared selected entry, so PickItem
 * must run before any Update* method, and InitList makes sure of this at startup. Pressing Escape
 * while the popup is active asks UIManager to close it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitIllustratedBook : BaseUI
{
    /// <summary>
    /// Value labels of the stat panel. Each is found under SelectTowerInfo/StatInfo/Stat/&lt;stat
    /// name&gt;/Label - Value in Awake and rewritten by UpdateStatInfo on every selection.
    /// </summary>
    UILabel _selectStatDmg;
    UILabel _selectStatSpd;
    UILabel _selectStatRange;
    UILabel _selectStatCriPer;
    UILabel _selectStatCriDmg;

    /// <summary>
    /// Main tower picture and element icon. UpdateMainInfo rebuilds their sprite names from the
    /// tower number and the element string, and also tints the element icon.
    /// </summary>
    UISprite _selectUnitSprite;
    UISprite _selectUnitEleSprite;

    UILabel _selectUnitEleLabel;
    UILabel _raceLabel;
    UILabel _selectUnitName;

    /// <summary>
    /// Upper side panel (tower attack text plus buff text) and lower side panel (the entry's own
    /// description), both filled by UpdateSideInfo.
    /// </summary>
    UILabel _baseAttackLabel;
    UILabel _detailExplanLabel;

    /// <summary>
    /// Parent of every instantiated entry; its UITable component lays the entries out.
    /// </summary>
    Transform _ItemParent;

    /// <summary>
    /// Entries in creation order; index 0 is the one selected when the list is first built.
    /// </summary>
    List<UnitIllustratedBookItem> _itemList = new List<UnitIllustratedBookItem>();

    /// <summary>
    /// Entry currently on display, read by every refresh method; it stays null until the first
    /// PickItem call.
    /// </summary>
    UnitIllustratedBookItem _selectedItem;
    /// <summary>
    /// Highlight moved onto the selected entry; hidden until something is picked.
    /// </summary>
    GameObject _selectSquare;
    /// <summary>
    /// Each lookup walks a hard-coded child path. Transform.Find returns null for a missing child,
    /// so a renamed object in the hierarchy makes the following GetComponent call throw. The order
    /// matters: every label and the highlight square must be cached before InitList, because
    /// InitList ends with PickItem, which moves the square and writes all of these labels.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        _selectStatDmg = transform.Find("SelectTowerInfo").Find("StatInfo").Find("Stat").Find("ATK").Find("Label - Value").GetComponent<UILabel>();
        _selectStatSpd = transform.Find("SelectTowerInfo").Find("StatInfo").Find("Stat").Find("ATK Speed").Find("Label - Value").GetComponent<UILabel>();
        _selectStatRange = transform.Find("SelectTowerInfo").Find("StatInfo").Find("Stat").Find("Range").Find("Label - Value").GetComponent<UILabel>();
        _selectStatCriPer = transform.Find("SelectTowerInfo").Find("StatInfo").Find("Stat").Find("Critical").Find("Label - Value").GetComponent<UILabel>();
        _selectStatCriDmg = transform.Find("SelectTowerInfo").Find("StatInfo").Find("Stat").Find("Critical Damage").Find("Label - Value").GetComponent<UILabel>();

        _selectUnitSprite = transform.Find("SelectTowerInfo").Find("MainInfo").Find("Top").Find("Sprite - Tower").GetComponent<UISprite>();
        _selectUnitEleSprite = transform.Find("SelectTowerInfo").Find("MainInfo").Find("Top").Find("Elements Icon").Find("Sprite - Elements").GetComponent<UISprite>();

        _selectUnitEleLabel = transform.Find("SelectTowerInfo").Find("MainInfo").Find("Top").Find("Elements Icon").Find("Label - Elements").GetComponent<UILabel>();
        _raceLabel = transform.Find("SelectTowerInfo").Find("MainInfo").Find("Top").Find("Elements Icon").Find("Label - Race").GetComponent<UILabel>();
        _selectUnitName = transform.Find("SelectTowerInfo").Find("MainInfo").Find("Bottom").Find("Label - TowerName").GetComponent<UILabel>();

        _baseAttackLabel = transform.Find("SelectTowerInfo").Find("SideInfoTop").Find("BaseAttackInfo").Find("Label - Explan").GetComponent<UILabel>();
        _detailExplanLabel = transform.Find("SelectTowerInfo").Find("SideInfoBtm").Find("Label - Explan").GetComponent<UILabel>();

        // The highlight square sits beside the item table under the same Panel; its position is
        // later set in world space to match an entry.
        _ItemParent = transform.Find("ItemSlot").Find("Panel").Find("ItemTable");
        _selectSquare = transform.Find("ItemSlot").Find("Panel").Find("SelectSquare").gameObject;
        _selectSquare.SetActive(false);
        InitList();
        // Deactivating only after InitList means the first entry is already drawn when the popup
        // is next shown, and Update does not poll for Escape until then.
        gameObject.SetActive(false);

    }

    /// <summary>
    /// Loads the entry prefab once and creates one entry per unit ID, giving each its description
    /// text. IDs run 0 to 54, then 500 to 503, then 600 to 606, 66 entries in all. List index
    /// equals ID only in the first block: ID 500 sits at index 55 and ID 600 at index 59.
    /// </summary>
    void InitList()
    {
        // Resources.Load returns null when no asset exists at this path, and the as-cast gives
        // null for an asset that is not a GameObject; Instantiate would then throw on the first
        // entry.
        GameObject _itemPrefab =  Resources.Load("UI/Prefabs/Unit illustrated book Item") as GameObject;

        // Every entry repeats the same steps: instantiate, InitItem with its ID and text, attach
        // to the table parent, append to _itemList. The append order becomes the list order.
        UnitIllustratedBookItem _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(00, "르웬은 토끼 인간이지만 당근을 매우 싫어한다. 활은 잘 쏜다.\n\n" +
                               "처음에 주는 유닛이라고 무시하지말자;; 성능은 의외로 뛰어나다!!");

        // Reparenting alone does not place the entry in its grid slot; the Reposition call at the
        // end of InitList lays out all entries together.
        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);
            
        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        // From here on each text starts with the NGUI colour tag [FFFFFF], which renders what
        // follows in white.
        _item.InitItem(01, "[FFFFFF]무속성 계열 데미지 증가 버프를 가진 유닛이다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(02, "[FFFFFF]현상금 1억의 슈퍼루키 해적이다. ASE와 사이가 좋다. \n\n" +
                               "공격을 2번씩 한다. 그만큼 공속도 빠르다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(03, "[FFFFFF]트윙키는 어려서부터 마법 공부를 했다. 특히 불속성 마법을 잘 다룬다고 한다. " +
                               "\n\n불속성 계열 데미지 증가 버프를 가진 유닛이다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(04, "[FFFFFF]어느 고대 부족의 부두술사 이다. \n\n" +
                               "풀속성 계열 데미지 증가 버프를 가진 유닛이다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(05, "[FFFFFF]아---멘.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(06, "[FFFFFF]과거의 왕 크세르크의 호위병사 였다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(07, "[FFFFFF]어느 고대 부족의 전사이다. 매우 위력적인 공격을 가한다. " +
                               "\n\n 추가데미지가 높은 딜러이다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(08, "[FFFFFF]북쪽 설원의 공주 리라. 활을 매우 잘쏜다고 한다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(09, "[FFFFFF]마계에 서식하는 박쥐. 생김세와는 달리 착하다. \n\n" +
                               "암속성 계열 데미지 증가 버프를 가진 유닛이다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(10, "[FFFFFF]불의정령 이그니스. 매우 뜨겁다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(11, "[FFFFFF]물의정령 미스트랄. 매우 차갑다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(12, "[FFFFFF]과거의 왕 크세르크의 호위궁병 이였다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(13, "[FFFFFF]과거의 왕 크세르크의 호위마법사 였다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(14, "[FFFFFF]레이크바는 번개신의 딸이다. 매우 강력하다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(15, "[FFFFFF]요정의 숲에서 사는 요정이다. 이슬대신 물 먹는다. \n\n" +
                               "마법으로 적들을 기절에 빠뜨린다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(16, "[FFFFFF]마계의 식물 네펜데스는 성격이 매우 포악합니다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(17, "[FFFFFF]마계사막에서 자라는 선인장. 가시가 매우 단단하다 찔리면 아플듯!");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(18, "[FFFFFF]블루는 북쪽 설원의 숲을 지키는 파수꾼이다. 웬지 그 게임이 생각난다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(19, "[FFFFFF]표창을 마구마구 던져대는 어쌔신 이다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(20, "[FFFFFF]이글이글 열매의 소유자. 윌리의 절친이다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(21, "[FFFFFF]린은 표창을 매우 잘 다룬다고 한다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(22, "[FFFFFF]빛의 신을 모시는 템플러이다. \n\n" +
                               "빛속성 계열 데미지 증가 버프를 가진 유닛이다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(23, "[FFFFFF]미치광이 + 전투광 = 버서커");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(24, "[FFFFFF]화살의 달인 헤르메스. 빠른공격속도가 특징이다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(25, "[FFFFFF]매우 거대한 초록빛의 골렘 그린. 땅을 내려치면 지진이 일어난다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(26, "[FFFFFF]전설의 폭염룡 블래스터. 입에서 엄청난 불꽃을 뿜어내는게 특기이다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(27, "[FFFFFF]전설의 흑염룡 브리트라. 마계의 불꽃을 소환하여 모든것을 태워버린다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(28, "[FFFFFF]상급 천사 라파엘. 체인라이트닝 공격으로 악마들을 태워버린다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(29, "[FFFFFF]전설의 풍룡 템페스트. 강력한 바람 마법을 구사한다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(30, "[FFFFFF]전설의 빙룡 브류나크. 엄청난 아이스 브레스를 뿜어낸다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(31, "[FFFFFF]아라크네는 거미들의 여왕이다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(32, "[FFFFFF]뱀3자매 중 막내이다. 그녀의 얼굴을 보면 모두 돌로 변한다고 한다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(33, "[FFFFFF]듀크는 용들을 매우 잘 다룬다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(34, "[FFFFFF]축복 특화형 천사 미카엘.\n\n" +
                               "모든 유닛 데미지 증가 버프를 가진 유닛이다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(35, "[FFFFFF]고대 거인족의 외눈거인이다. 눈은 1개지만 시력은 20.0 이라고 한다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(36, "[FFFFFF]마계사막에 서식하는 불붙은 돼지이다. 달리기가 매우 빠르다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(37, "[FFFFFF]몰락한 왕. 한때 번영을 이루던 나라의 국왕 이였지만 타락 하여 언데드가 되었다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(38, "[FFFFFF]고대 스파르타의 명장 딜리오스. 매우 용맹하다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(39, "[FFFFFF]메리 ~~");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(40, "[FFFFFF]크리스마스 ~~");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(41, "[FFFFFF]도끼를 매우 잘 다루는 전사이다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(42, "[FFFFFF]아우리알레는 뱀자매 3자매중 맏 언니 이다. 성격이 매우 폭력 적이다. 모든 뱀종족의 공격력을 상승시켜준다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(43, "[FFFFFF]그린 맘바는 매우 강력한 독을 지녔다. 블랙 맘바를 좋아한다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(44, "[FFFFFF]물에사는뱀. 매우 위험한 뱀이다. 뱀족의 공격속도를 높혀준다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(45, "[FFFFFF]블랙 맘바는 매우 강력한 독을 지녔다. 그린 맘바를 좋아한다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(46, "[FFFFFF]꼬마사신은 장난끼가 아주 많다고 한다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(47, "[FFFFFF]버려진 집에서 발견된 상자. 웬지 가지고 있으면 돈을 많이 벌 것 같다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(48, "[FFFFFF]북쪽 지방에서 종종 보이는 슬라임이다. 푸른빛을 띄며 소다맛이 난다고 한다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(49, "[FFFFFF]리케르트는 황실 기사단장 답게 뛰어난 검술을 구사한다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(50, "[FFFFFF]");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(51, "[FFFFFF]");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(52, "[FFFFFF]ㅎㅎㅎ 안늉하세엽;;");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(53, "[FFFFFF]");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(54, "[FFFFFF]");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);





        // Start of the 500 block, which occupies list indices 55 to 58.
        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(500, "[FFFFFF]해로운 새다. 물속성 유닛의 공격속도를 높혀준다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(501, "[FFFFFF]어딘지 모르게 친숙한 슬라임이다. 사과맛임.. " +
                               "풀속성 유닛의 공격속도를 높혀준다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(502, "[FFFFFF]마계 사막에 서식하는 지렁이. 모든유닛의 치명타를 올려주는 희귀한 버프를 가지고 " +
                               "있다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(503, "[FFFFFF]전투형 천사 제라. 번개공격을 한다.");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        // The 600-block texts end with a second segment tagged [FF0000], so that closing note is
        // drawn in red beneath the description.
        _item.InitItem(600, "[FFFFFF]고대룡 엘리시온. 날개짓 한번으로 지형을 바꿀 수 있을 정도로 강력하다. " +
                               "\n\n[FF0000]중복 설치 불가 유닛");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(601, "[FFFFFF]언데드 들의 왕 데이쟈. 상당한 마력을 지니고 있으며 통솔력이 매우 뛰어나다. " +
                               "\n\n[FF0000]중복 설치 불가 유닛");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(602, "[FFFFFF]페트릭은 매우 뛰어난 전술가로 단 한번의 전투에서도 패배한 적이 " +
                            "없는 무패 장군이다. \n\n[FF0000]중복 설치 불가 유닛");
                                

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(603, "[FFFFFF]카르마는 세계의 균형을 수호하는 마법사이며 모든것을 얼릴 수 있다고 한다. " +
                               "\n\n[FF0000]중복 설치 불가 유닛");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);


        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(604, "[FFFFFF]마그마 그 자체. 굉장히 뜨겁다. \n\n[FF0000]중복 설치 불가 유닛");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(605, "[FFFFFF]천사들이 모여있는 성역의 문지기 이다. " +
                               "빛의 속도로 움직일 수 있다고 한다. \n\n[FF0000]중복 설치 불가 유닛");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

        _item = GameObject.Instantiate(_itemPrefab).GetComponent<UnitIllustratedBookItem>();
        _item.InitItem(606, "[FFFFFF] \n\n[FF0000]중복 설치 불가 유닛");

        _item.transform.parent = _ItemParent;
        _itemList.Add(_item);

       // The table is laid out before PickItem so that the highlight square copies the first
       // entry's placed position, not its position at instantiation.
       _ItemParent.GetComponent<UITable>().Reposition();


        // Selecting index 0 (ID 0) fills every panel once, so the popup is never first shown with
        // unfilled labels.
        PickItem(_itemList[0]);
    }

    /// <summary>
    /// Runs only while the popup object is active. Nothing here clears _selectedItem, so closing
    /// keeps the current selection.
    /// </summary>
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // The popup is closed by name; this string has to match the name it is registered
            // under in UIManager.
            Singleton<UIManager>.Instance.DeActivePopUp("UnitIllustratedBook");
        }
    }

    /// <summary>
    /// Stores the entry, shows the highlight and copies the entry's world position onto it, then
    /// redraws all panels. Passing null throws at the position copy, before any panel changes.
    /// </summary>
    public void PickItem(UnitIllustratedBookItem item)
    {
        _selectedItem = item;
        _selectSquare.SetActive(true);
        _selectSquare.transform.position = _selectedItem.transform.position;

        UpdateIllustratedBook();
    }

    /// <summary>
    /// Redraws the three panels from the selected entry's BaseObj, starting with the stat step,
    /// which also recomputes the tower's fixed stats. Calling this before any PickItem throws
    /// because _selectedItem is still null.
    /// </summary>
    public void UpdateIllustratedBook()
    {

        UpdateStatInfo(_selectedItem.BaseObj);
        UpdateMainInfo(_selectedItem.BaseObj);
        UpdateSideInfo(_selectedItem.BaseObj);
    }

    /// <summary>
    /// UpdateFixedStat runs first so that the Fixed* values read below are recomputed before they
    /// are displayed.
    /// </summary>
    public void UpdateStatInfo(BaseTower tower)
    {
        tower.Ability.UpdateFixedStat();

        // Damage is rounded to a whole number: 123.6 shows as "124".
        _selectStatDmg.text = Mathf.Round((float)tower.Ability.FixedAtkDmg).ToString();
        // Attack speed is capped for display. At 4.5 or above the label shows 4.5 in the [FF005A]
        // colour, so 5.2 shows "4.5". Below that it shows one decimal in white, so 3.27 shows
        // "3.3".
        if (tower.Ability.FixedAtkSpd >= 4.5)
            _selectStatSpd.text = "[FF005A]" + "4.5";
        else
            _selectStatSpd.text = "[FFFFFF]" + tower.Ability.FixedAtkSpd.ToString("F1");

        // Range is rounded to one decimal by scaling by ten: 3.46 becomes 34.6, rounds to 35 and
        // shows 3.5.
        _selectStatRange.text = (Mathf.Round((float)tower.Ability.FixedAtkRange * 10f) * 0.1f).ToString();
        // Critical chance is capped the same way at 100. A value of 130 shows "100" in [FF005A],
        // and 42.27 shows "42.3" in white.
        if (tower.Ability.FixedCriPer >= 100)
            _selectStatCriPer.text = "[FF005A]" + "100";
        else
            _selectStatCriPer.text = "[FFFFFF]" + tower.Ability.FixedCriPer.ToString("F1");
        // Critical damage has no cap and no colour tag. It always shows one decimal, so 1.5 shows
        // "1.5".
        _selectStatCriDmg.text = tower.Ability.FixedCriDmg.ToString("F1");
    }

    /// <summary>
    /// Sprite names are built by concatenation. Tower number 7 selects "Tower_7" and element "Fire"
    /// selects "Elements_Fire", so both names have to exist among the sprites these UISprites draw
    /// from.
    /// </summary>
    public void UpdateMainInfo(BaseTower tower)
    {
        _selectUnitSprite.spriteName = "Tower_" + tower.TowerNumber;
        _selectUnitName.text = tower.GetTowerName();

        _selectUnitEleSprite.spriteName = "Elements_" + tower.Ability.GetElement();
        // The race label is chosen from the string returned by GetAtkType. A value that matches
        // none of these cases leaves the label showing the previous selection's race.
        switch (tower.GetAtkType())
        {
            case "Non":
                _raceLabel.text = "종족 : " + "없음";
                break;
            case "Dragon":
                _raceLabel.text = "종족 : " + "드래곤";
                break;
            case "Undead":
                _raceLabel.text = "종족 : " + "언데드";
                break;
            case "Magician":
                _raceLabel.text = "종족 : " + "마법사";
                break;
            case "Angel":
                _raceLabel.text = "종족 : " + "천사";
                break;
            case "Devil":
                _raceLabel.text = "종족 : " + "악마";
                break;
            case "Snake":
                _raceLabel.text = "종족 : " + "뱀";
                break;
            case "Warrior":
                _raceLabel.text = "종족 : " + "전사";
                break;
            case "Animal":
                _raceLabel.text = "종족 : " + "야수";
                break;
            case "Plant":
                _raceLabel.text = "종족 : " + "식물";
                break;
        }

        // Each element case sets a tagged label and a sprite tint of the same colour. For example
        // [FF005A] is red 255, green 0, blue 90, and 90/255 ≈ 0.3529 gives the Fire tint. An
        // unmatched element keeps the previous label text and tint, although the sprite name above
        // has already changed.
        switch (tower.Ability.GetElement())
        {
            case "Fire":
                _selectUnitEleLabel.text = "[FF005A]" + "불속성";
                _selectUnitEleSprite.color = new Color(1f, 0f, 0.3529412f, 1f);
                break;
            case "Water":
                _selectUnitEleLabel.text = "[3FA5FD]" + "물속성";
                _selectUnitEleSprite.color = new Color(0.24705882f, 0.64705884f, 0.99215686f, 1f);
                break;
            case "Leaf":
                _selectUnitEleLabel.text = "[2BA62F]" + "풀속성";
                _selectUnitEleSprite.color = new Color(0.16862746f, 0.6509804f, 0.18431373f, 1f);
                break;
            case "Dark":
                _selectUnitEleLabel.text = "[A613DB]" + "어둠속성";
                _selectUnitEleSprite.color = new Color(0.6509804f, 0.07450981f, 0.85882354f, 1f);
                break;
            case "Light":
                _selectUnitEleLabel.text = "[FCFF00]" + "빛속성";
                _selectUnitEleSprite.color = new Color(0.9882353f, 1f, 0f, 1f);
                break;
            case "Non":
                _selectUnitEleLabel.text = "[FFFFFF]" + "무속성";
                _selectUnitEleSprite.color = new Color(1f, 1f, 1f, 1f);
                break;

        }
    }

    /// <summary>
    /// The upper panel comes from the tower argument, but the lower panel comes from
    /// _selectedItem's UnitExplan. The tower passed in must therefore belong to the selected entry,
    /// or the two panels describe different units.
    /// </summary>
    public void UpdateSideInfo(BaseTower tower)
    {
        string _buffEx = tower.BuffExplan;

        // Buff text uses '^' as a line-break marker, so "A^B" shows A and B on separate lines. The
        // null check protects the Contains call; a null buff text concatenates as empty, so the
        // panel then ends with the blank-line separator.
        if (_buffEx != null)
        {
            if (_buffEx.Contains("^"))
                _buffEx = _buffEx.Replace("^", "\n");
        }

        // The two newlines put a blank line between the attack text and the buff text.
        _baseAttackLabel.text = tower.TowerExplan + "\n\n" + _buffEx;
        _detailExplanLabel.text = _selectedItem.UnitExplan;
    }
}
