/*
 * Editor-wired parts of the login bonus window: the anchor and margins that SimLoginBonusView uses
 * to lay out reward cells, labels written through setters, the continuation bonus anchor and
 * block, and the open animation.
 */
using UnityEngine;

namespace Simulation {
public class SimUILoginBonus : MonoBehaviour {
  /** セルのx, y座標. */
  [SerializeField]
  private Transform[] _transCell = new Transform[15];
  public Transform[] posCell{get{return _transCell;} }

  /** セルの参照座標. */
  [SerializeField]
  private Transform _cellPos;
  public Transform cellPos{get{return _cellPos;} }
  [SerializeField]
  public int _cellXMargin;
  /// <summary>
  /// The margins are stored as int and widened to float for the layout arithmetic.
  /// </summary>
  public float cellXMargin{get{return _cellXMargin;}}

  [SerializeField]
  public int _cellYMargin;
  public float cellYMargin{get{return _cellYMargin;}}

  /** 継続ログインのテキスト */
  [SerializeField]
  private UILabel[] _labelLoginDate = new UILabel[2];
  /// <summary>
  /// The chained assignment writes the same text to both labels, so the array needs at least two
  /// assigned labels.
  /// </summary>
  public string strLoginDate{set{
    _labelLoginDate[0].text =
    _labelLoginDate[1].text = value; } }

  /** 連続ログイン回数のテキスト */
  [SerializeField]
  private UILabel[] _labelTotalLoginDate = new UILabel[4];
  public string strLoginTotal{set{
    // Every label in the array receives the same text.
    for(int i = 0; i < _labelTotalLoginDate.Length; ++i)
    _labelTotalLoginDate[i].text = value; } }

  /** 継続ログイン特典回数 */
  [SerializeField]
  private UILabel _labelBonusDate;
  public int numBonusDate{set{_labelBonusDate.text = value.ToString(); } }

  [SerializeField]
  private Transform _transBonusCell;
  public Transform posBonusCell{get{return _transBonusCell;} }

  [SerializeField]
  private Animation _animeOpen;
  public Animation animeOpen{get{return _animeOpen;} }

  [SerializeField]
  private GameObject _goTotalBonus;
  public GameObject totalBonus{get{return _goTotalBonus;} }
}
}
