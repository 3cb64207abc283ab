/*
 * A read-only help panel that lists, row by row, what a building or a technology gives at each
 * level. A static opener checks that the table row exists and has a positive help value, loads the
 * panel's asset bundle, creates the panel and calls Init or Init2. Awake caches a hidden row
 * template and the labels. Init or Init2 clones one row per level, and setInfo fills each row with
 * label columns. The tallest label measured so far is kept in m_LastMaxLabHeigh, and it drives the
 * row spacing and the height of the stripe, highlight and divider sprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_BuildingHelp : MonoBehaviour {
	private int m_BuildingID;
	private int m_TechologyID;
	/// <summary>
	/// Level rows from the building table, with a level-0 header row inserted at index 0 by Init;
	/// m_TbTecDatalist plays the same role for Init2.
	/// </summary>
	private List<BuildingDB> m_TbDatalist = new List<BuildingDB>();
	private List<TechnologyDB> m_TbTecDatalist = new List<TechnologyDB>();
	private GameObject m_Item;
	private UILabel m_LabDes;
	private UILabel m_LabTitle;

	/// <summary>
	/// Player's level for the shown building or technology; it stays 0 when no player record is
	/// found, and 0 turns the row highlight off.
	/// </summary>
	private int m_CurLv;
	/// <summary>
	/// Tallest printed label height seen so far across all rows. setInfo only ever raises it and
	/// nothing resets it, so it is a running maximum, not the last row's height.
	/// </summary>
	private int m_LastMaxLabHeigh;
	private float m_NextPosY;

    /// <summary>
    /// Returns without opening anything when the building has no table row or its help value is 0
    /// or below. Otherwise the panel is created and filled only after its bundle finishes loading,
    /// inside the callback.
    /// </summary>
    public static void OpenUIBuildingHelp(int buildingID) {
		BuildingDB data = GameLocalData.GetBuildingDBByBID(buildingID);
		if (data == null || data.help <= 0) {
			return;
		}
        CoroutineHost.GetCoroutineHost().StartCoroutine (ResourceMgr.LoadResBundle(new List<string> {
            UIFactory.GetResPath<UI_BuildingHelp>()
        }, new LoadAssetBundle_Callback(()=>{
            UI_BuildingHelp ui = UIFactory.CreateGetUI<UI_BuildingHelp>(null, false);
            ui.Init(buildingID);
        }), true));
    }

	/// <summary>
	/// Same flow as OpenUIBuildingHelp, but it checks the technology table and fills the panel
	/// through Init2.
	/// </summary>
	public static void OpenUITechologyHelp(int techID) {
		TechnologyDB data = GameLocalData.GetTechnologyDBByTID (techID);
		if (data == null || data.help <= 0) {
			return;
		}
        CoroutineHost.GetCoroutineHost().StartCoroutine (ResourceMgr.LoadResBundle(new List<string> {
            UIFactory.GetResPath<UI_BuildingHelp>()
        }, new LoadAssetBundle_Callback(()=>{
            UI_BuildingHelp ui = UIFactory.CreateGetUI<UI_BuildingHelp>(null, false);
            ui.Init2(techID);
        }), true));
	}

	/// <summary>
	/// Caches the row template and labels that Init and Init2 read, and hides the template so only
	/// its clones are seen; the back button destroys the panel.
	/// </summary>
	void Awake() {
		m_Item = transform.Find ("sc/ScrollView/item").gameObject;
		m_Item.SetActive (false);
		m_LabDes = transform.Find ("cnt").GetComponent<UILabel> ();
		// Lets the description label grow downward with its text instead of clipping it.
		m_LabDes.overflowMethod = UILabel.Overflow.ResizeHeight;
		m_LabTitle = transform.Find ("biaoti").GetComponent<UILabel> ();
		UIEventListener.Get (transform.Find ("fanhui").gameObject).onClick = (GameObject btn) => {
			UIFactory.DestroyUI<UI_BuildingHelp>();
		};
	}

	/// <summary>
	/// Builds the technology table with one row per entry of m_TbTecDatalist, each placed below the
	/// previous one. It needs at least one table row for the technology, since index 0 is read
	/// before the header row is inserted and index 1 afterwards.
	/// </summary>
	void Init2 ( int TechID){
		
		// Looks up the player's level only on the island at PlayerData.MainLandIndex.
		ScienceInfo info = PlayerData.GetScienceInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, TechID);
		if (info != null) {
			m_CurLv = info.level;
		}
		m_TechologyID = TechID;
		m_TbTecDatalist = GameLocalData.GetTechnologysDBByID (TechID);
		// This extra row has level 0, so setInfo shows the column names for it instead of values.
		// It copies only the id, which setInfo needs to find the help entry.
		TechnologyDB techdb = new TechnologyDB ();
		techdb.TechnologyId = m_TbTecDatalist [0].TechnologyId;
		techdb.Level = 0;
		m_TbTecDatalist.Insert (0, techdb);
		// The first clone is placed relative to the hidden template's own position.
		Vector3 lastPos = m_Item.transform.localPosition;
		for (int i = 0; i < m_TbTecDatalist.Count; i++) {
			GameObject item = Instantiate (m_Item) as GameObject;
			item.name = i.ToString ();
			item.transform.parent = m_Item.transform.parent;
			item.transform.localScale = new Vector3 (1, 1, 1);
			// Rows 0 and 1 get no extra gap and later rows get 20, but a gap of 20 is forced while
			// the tallest label is 20 or less. Example: with a max of 0, row 0 sits 20 below the
			// template; if its labels print 40 high, row 1 sits 40 below row 0 and row 2 sits 60
			// below row 1.
			int spacer = (i <= 1) ? 0 : 20;
			if (m_LastMaxLabHeigh <= 20)
				spacer = 20;
			item.transform.localPosition = new Vector3 (m_Item.transform.localPosition.x, lastPos.y - m_LastMaxLabHeigh-spacer, 0);
			// setInfo runs after the row is placed, so its measured label heights set the gap for
			// the next row and the sprite heights just below, not this row's position.
			int labcount = setInfo (m_TbTecDatalist [i], item);
			// Every second row shows the stripe, and its top pivot makes the extra height (tallest
			// label minus 20) extend downward. Each clone starts from the template's sprite
			// height, so the addition does not build up across rows.
			if (i % 2 == 0) {
				item.transform.Find ("baitiao").gameObject.SetActive (false);
			} else {
				item.transform.Find ("baitiao").gameObject.SetActive (true);
				item.transform.Find ("baitiao").GetComponent<UISprite> ().pivot = UIWidget.Pivot.Top;
				item.transform.Find ("baitiao").GetComponent<UISprite> ().height += (m_LastMaxLabHeigh-20);
			}
			// Highlights the row whose level equals the player's level. The level-0 header never
			// matches, because a current level of 0 is excluded.
			if (m_CurLv == m_TbTecDatalist [i].Level&&m_CurLv!=0) {
				item.transform.Find ("xuanzhong").gameObject.SetActive (true);
				item.transform.Find ("xuanzhong").GetComponent<UISprite> ().pivot = UIWidget.Pivot.Top;
				item.transform.Find ("xuanzhong").GetComponent<UISprite> ().height += (m_LastMaxLabHeigh-20);
			} else {
				item.transform.Find ("xuanzhong").gameObject.SetActive (false);
			}
			lastPos = item.transform.localPosition;
			// Children are found by the index names setInfo gave them, so labcount must equal the
			// number of columns it created. Each divider is stretched by the tallest label minus
			// this row's gap.
			for (int j = 0; j < labcount; j++) {
				item.transform.Find (j.ToString ()).Find ("shuxian").GetComponent<UISprite> ().height += (m_LastMaxLabHeigh-spacer);
			}
			item.SetActive (true);
		}
		// Index 1 is the first real level row after the inserted header, so the description and
		// title come from it.
		m_LabDes.text = GameLocalData.GetLocalText(m_TbTecDatalist [1].Desc2);
		m_LabTitle.text =GameLocalData.GetLocalText( m_TbTecDatalist [1].name);
	}

	/// <summary>
	/// Building counterpart of Init2: the same row layout, filled from the building table and the
	/// player's building record.
	/// </summary>
	void Init(int buildingID) {
		
		BuildingInfo info = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, buildingID);
		if (info != null) {
			m_CurLv = info.level;
		}
		m_BuildingID = buildingID;
		m_TbDatalist = GameLocalData.GetBuildingDBsByBID (buildingID);
		BuildingDB dbdata = new BuildingDB ();
		dbdata.BudlingId = m_TbDatalist [0].BudlingId;
		dbdata.Level = 0;
		m_TbDatalist.Insert (0, dbdata);
		Vector3 lastPos = m_Item.transform.localPosition;
		for (int i = 0; i < m_TbDatalist.Count; i++) {
			GameObject item = Instantiate (m_Item) as GameObject;
			item.name = i.ToString ();
			item.transform.parent = m_Item.transform.parent;
			item.transform.localScale = new Vector3 (1, 1, 1);
			int spacer = (i <= 1) ? 0 : 20;
			if (m_LastMaxLabHeigh <= 20)
				spacer = 20;
			item.transform.localPosition = new Vector3 (m_Item.transform.localPosition.x, lastPos.y - m_LastMaxLabHeigh-spacer, 0);
			int labcount = setInfo (m_TbDatalist [i], item);
			if (i % 2 == 0) {
				item.transform.Find ("baitiao").gameObject.SetActive (false);
			} else {
				item.transform.Find ("baitiao").gameObject.SetActive (true);
				item.transform.Find ("baitiao").GetComponent<UISprite> ().pivot = UIWidget.Pivot.Top;
				item.transform.Find ("baitiao").GetComponent<UISprite> ().height += (m_LastMaxLabHeigh-20);
			}
			if (m_CurLv == m_TbDatalist [i].Level&&m_CurLv!=0) {
				item.transform.Find ("xuanzhong").gameObject.SetActive (true);
				item.transform.Find ("xuanzhong").GetComponent<UISprite> ().pivot = UIWidget.Pivot.Top;
				item.transform.Find ("xuanzhong").GetComponent<UISprite> ().height += (m_LastMaxLabHeigh-20);
			} else {
				item.transform.Find ("xuanzhong").gameObject.SetActive (false);
			}
			lastPos = item.transform.localPosition;
			for (int j = 0; j < labcount; j++) {
				item.transform.Find (j.ToString ()).Find ("shuxian").GetComponent<UISprite> ().height += (m_LastMaxLabHeigh-spacer);
			}
			item.SetActive (true);
		}
		m_LabDes.text = GameLocalData.GetLocalText(m_TbDatalist [1].Desc2);
		m_LabTitle.text = GameLocalData.GetLocalText(m_TbDatalist [1].name);
	}

	/// <summary>
	/// Splits the '|'-separated buff id list and returns the first buff whose Type equals type, or
	/// null when none matches. Each piece must parse as an int, or int.Parse throws. Example:
	/// BuffId "11|12" with type 3 returns buff 12 when buff 11 has a different type.
	/// </summary>
	private BuffDB getbuffdb(TechnologyDB data,int type){
		string[] ids = data.BuffId.Split ('|');
		foreach (var item in ids) {
			BuffDB buffdata=GameLocalData.GetBuffDBByID(int.Parse( item));
			if (buffdata != null && buffdata.Type == type) {
				return buffdata;
			}
		}
		return null;
	}

	/// <summary>
	/// Same search as the technology overload, over the building's buff list.
	/// </summary>
	private BuffDB getbuffdb(BuildingDB data,int type){

		string[] ids = data.BuffId.Split ('|');
		foreach (var item in ids) {
			BuffDB buffdata=GameLocalData.GetBuffDBByID(int.Parse( item));
			if (buffdata != null && buffdata.Type == type) {
				return buffdata;
			}
		}
		return null;

	}

	/// <summary>
	/// Builds the text of one row's columns, lays them out across the row and returns the column
	/// count, which Init uses to find each column's divider. A level of 0 or below gives the header
	/// row of column names. A real level gives the level, the values and the fight score, in the
	/// same column order as the names.
	/// </summary>
	private int setInfo(BuildingDB data,GameObject go){
		List<string> strinfo = new List<string> ();
		if (data.Level <= 0) {
			//显示项目

			HelpDB dbdata = GameLocalData.GetHelpDBByIDandType (data.BudlingId, 1);
			// Empty names are skipped, so the header has between 0 and 5 columns.
			if (dbdata.project1 != null && dbdata.project1 != string.Empty) {
				strinfo.Add (  GameLocalData.GetLocalText(dbdata.project1));
			}
			if (dbdata.project2 != null && dbdata.project2 != string.Empty) {
				strinfo.Add ( GameLocalData.GetLocalText( dbdata.project2));
			}
			if (dbdata.project3 != null && dbdata.project3 != string.Empty) {
				strinfo.Add (  GameLocalData.GetLocalText(dbdata.project3));
			}
			if (dbdata.project4 != null && dbdata.project4 != string.Empty) {
				strinfo.Add ( GameLocalData.GetLocalText( dbdata.project4));
			}
			if (dbdata.project5 != null && dbdata.project5 != string.Empty) {
				strinfo.Add (  GameLocalData.GetLocalText(dbdata.project5));
			}
		} else {
			//显示参数
			if (data.Level > 0) {
				strinfo.Add (data.Level.ToString ());
			}
			// help 1 lists collected resources and buff values, and help 2 shows one description
			// column instead. Other values add nothing between the level and the fight score.
			if (data.help == 1) {
				//资源
				string[] collectvalue = data.CollectValue.Split ('|');
				for (int i = 0; i < collectvalue.Length; i++) {
					if (i % 2 != 0) {
						strinfo.Add (collectvalue [i].ToString ());
					}
				}

				HelpDB dbdata = GameLocalData.GetHelpDBByIDandType (data.BudlingId, 1);
				// Each non-empty, positive project id is a buff type looked up among this level's
				// buffs, giving one column per project.
				if (dbdata.project1ID != string.Empty && (int.Parse (dbdata.project1ID)>0)) {
					BuffDB tmpdata=getbuffdb(data,int.Parse(dbdata.project1ID));
					if (tmpdata != null) {
						// ValueType 2 is stored in hundredths and shown as a percent, so a Value
						// of 1500 shows "15%". Other types show the raw number.
						if (tmpdata.ValueType == 2) {
							strinfo.Add ((tmpdata.Value / 100f).ToString () + "%");
						}else {
							strinfo.Add (tmpdata.Value.ToString ());
						}
					} else {
						// A missing buff still adds a "0" column, so the columns stay aligned with
						// the header names.
						strinfo.Add ("0");
					}
				}
				if (dbdata.project2ID != string.Empty && (int.Parse (dbdata.project2ID)>0)) {
					BuffDB tmpdata=getbuffdb(data,int.Parse(dbdata.project2ID));
					if (tmpdata != null) {
						if (tmpdata.ValueType == 2) {
							strinfo.Add ((tmpdata.Value / 100f).ToString () + "%");
						}else {
							strinfo.Add (tmpdata.Value.ToString ());
						}
					} else {
						strinfo.Add ("0");
					}
				}
				if (dbdata.project3ID != string.Empty && (int.Parse (dbdata.project3ID)>0)) {
					BuffDB tmpdata=getbuffdb(data,int.Parse(dbdata.project3ID));
					if (tmpdata != null) {
						if (tmpdata.ValueType == 2) {
							strinfo.Add ((tmpdata.Value / 100f).ToString () + "%");
						}else {
							strinfo.Add (tmpdata.Value.ToString ());
						}
					} else {
						strinfo.Add ("0");
					}
				}
				if (dbdata.project4ID != string.Empty && (int.Parse (dbdata.project4ID)>0)) {
					BuffDB tmpdata=getbuffdb(data,int.Parse(dbdata.project4ID));
					if (tmpdata != null) {
						if (tmpdata.ValueType == 2) {
							strinfo.Add ((tmpdata.Value / 100f).ToString () + "%");
						}else {
							strinfo.Add (tmpdata.Value.ToString ());
						}
					} else {
						strinfo.Add ("0");
					}
				}
				if (dbdata.project5ID != string.Empty && (int.Parse (dbdata.project5ID)>0)) {
					BuffDB tmpdata=getbuffdb(data,int.Parse(dbdata.project5ID));
					if (tmpdata != null) {
						if (tmpdata.ValueType == 2) {
							strinfo.Add ((tmpdata.Value / 100f).ToString () + "%");
						}else {
							strinfo.Add (tmpdata.Value.ToString ());
						}
					} else {
						strinfo.Add ("0");
					}
				}
			} else if(data.help==2) {
				strinfo.Add (GameLocalData.GetLocalText(data.Desc));
			}
			// Fight score is always the last column of a level row.
			strinfo.Add (data.FightScore.ToString ());
		}
		GameObject itemChild = go.transform.Find ("info").gameObject;
		// The template column stays hidden; only its clones are shown.
		itemChild.SetActive (false);
		Vector3 lastPos = itemChild.transform.localPosition;
		// Horizontal span for the columns, from the template's x to 235.
		float tmpwidth = 235 - itemChild.transform.localPosition.x;
		for (int i = 0; i < strinfo.Count; i++) {
			GameObject itemsub = Instantiate (itemChild) as GameObject;
			// The index name lets Init find this column again by j.ToString().
			itemsub.name = i.ToString ();
			itemsub.transform.parent = itemChild.transform.parent;
			itemsub.transform.localScale = new Vector3 (1, 1, 1);
			itemsub.transform.localPosition = itemChild.transform.localPosition;
			UILabel lab = itemsub.transform.Find ("biaoti1").GetComponent<UILabel> ();
			;
			float labwidth = lab.width;
			lab.pivot = UIWidget.Pivot.Top;
			lab.overflowMethod = UILabel.Overflow.ResizeHeight;
			// Width is fixed at 200 and height follows the text, so the printed height measured
			// next reflects wrapping.
			lab.width = 200;
			lab.text = strinfo [i];
			// Raises the shared running maximum that Init reads for gaps and sprite heights.
			if (lab.printedSize.y >= m_LastMaxLabHeigh) {
				m_LastMaxLabHeigh = (int)lab.printedSize.y;
			}
			// Column i sits i steps of tmpwidth/(n-1) from the template, and each label except the
			// first is nudged left by step/n, halved when there are more than 3 columns. Example:
			// a template x of 35 gives a tmpwidth of 200; with 5 columns the step is 50, column 2
			// sits at x 135, and its label moves 5 to the left.
			int checkcount = (strinfo.Count > 3) ? 2 : 1;
			if (i != 0) {
				lab.transform.localPosition -= new Vector3 (tmpwidth / (strinfo.Count - 1)/strinfo.Count/checkcount, 0, 0);
			}
			float diffwidth = 0;
			if (lab.width - labwidth > 20) {
				diffwidth = lab.width - labwidth;
			} else {
				diffwidth = 40f;
			}
			itemsub.transform.Find ("shuxian").GetComponent<UISprite> ().pivot = UIWidget.Pivot.Top;
			// The last column has no divider after it.
			if (i >= strinfo.Count - 1) {
				itemsub.transform.Find ("shuxian").gameObject.SetActive (false);
			}
			itemsub.transform.localPosition += new Vector3 (i * (tmpwidth / (strinfo.Count - 1)),0, 0);
			itemsub.SetActive (true);
		}
		return strinfo.Count;
	}

	/// <summary>
	/// Technology version of setInfo: help entries use type 2, and the help-1 branch adds only buff
	/// columns, with no collected resources.
	/// </summary>
	private int setInfo(TechnologyDB data,GameObject go){
		List<string> strinfo = new List<string> ();

		if (data.Level <= 0) {
			//显示项目


			HelpDB dbdata = GameLocalData.GetHelpDBByIDandType (data.TechnologyId, 2);
			if (dbdata.project1 != null && dbdata.project1 != string.Empty) {
				strinfo.Add (GameLocalData.GetLocalText(dbdata.project1));
			}
			if (dbdata.project2 != null && dbdata.project2 != string.Empty) {
				strinfo.Add (GameLocalData.GetLocalText(dbdata.project2));
			}
			if (dbdata.project3 != null && dbdata.project3 != string.Empty) {
				strinfo.Add (GameLocalData.GetLocalText(dbdata.project3));
			}
			if (dbdata.project4 != null && dbdata.project4 != string.Empty) {
				strinfo.Add (GameLocalData.GetLocalText(dbdata.project4));
			}
			if (dbdata.project5 != null && dbdata.project5 != string.Empty) {
				strinfo.Add (GameLocalData.GetLocalText(dbdata.project5));
			}
		} else {
			//显示参数
			if (data.Level > 0) {
				strinfo.Add (data.Level.ToString ());
			}
			if (data.help == 1) {
				HelpDB dbdata = GameLocalData.GetHelpDBByIDandType (data.TechnologyId, 2);
				if (dbdata.project1ID != string.Empty && (int.Parse (dbdata.project1ID)>0)) {
					BuffDB tmpdata=getbuffdb(data,int.Parse(dbdata.project1ID));
					if (tmpdata != null) {
						if (tmpdata.ValueType == 2) {
							strinfo.Add ((tmpdata.Value / 100f).ToString () + "%");
						}else {
							strinfo.Add (tmpdata.Value.ToString ());
						}
					} else {
						strinfo.Add ("0");
					}
				}
				if (dbdata.project2ID != string.Empty && (int.Parse (dbdata.project2ID)>0)) {
					BuffDB tmpdata=getbuffdb(data,int.Parse(dbdata.project2ID));
					if (tmpdata != null) {
						if (tmpdata.ValueType == 2) {
							strinfo.Add ((tmpdata.Value / 100f).ToString () + "%");
						}else {
							strinfo.Add (tmpdata.Value.ToString ());
						}
					} else {
						strinfo.Add ("0");
					}
				}
				if (dbdata.project3ID != string.Empty && (int.Parse (dbdata.project3ID)>0)) {
					BuffDB tmpdata=getbuffdb(data,int.Parse(dbdata.project3ID));
					if (tmpdata != null) {
						if (tmpdata.ValueType == 2) {
							strinfo.Add ((tmpdata.Value / 100f).ToString () + "%");
						}else {
							strinfo.Add (tmpdata.Value.ToString ());
						}
					} else {
						strinfo.Add ("0");
					}
				}
				if (dbdata.project4ID != string.Empty && (int.Parse (dbdata.project4ID)>0)) {
					BuffDB tmpdata=getbuffdb(data,int.Parse(dbdata.project4ID));
					if (tmpdata != null) {
						if (tmpdata.ValueType == 2) {
							strinfo.Add ((tmpdata.Value / 100f).ToString () + "%");
						}else {
							strinfo.Add (tmpdata.Value.ToString ());
						}
					} else {
						strinfo.Add ("0");
					}
				}
				if (dbdata.project5ID != string.Empty && (int.Parse (dbdata.project5ID)>0)) {
					BuffDB tmpdata=getbuffdb(data,int.Parse(dbdata.project5ID));
					if (tmpdata != null) {
						if (tmpdata.ValueType == 2) {
							strinfo.Add ((tmpdata.Value / 100f).ToString () + "%");
						}else {
							strinfo.Add (tmpdata.Value.ToString ());
						}
					} else {
						strinfo.Add ("0");
					}
				}
			}else if(data.help==2) {
				strinfo.Add (GameLocalData.GetLocalText(data.Desc));
			}
			strinfo.Add (data.FightScore.ToString ());
		}
		GameObject itemChild = go.transform.Find ("info").gameObject;
		itemChild.SetActive (false);
		Vector3 lastPos = itemChild.transform.localPosition;
		float tmpwidth = 235 - itemChild.transform.localPosition.x;
		for (int i = 0; i < strinfo.Count; i++) {
			GameObject itemsub = Instantiate (itemChild) as GameObject;
			itemsub.name = i.ToString ();
			itemsub.transform.parent = itemChild.transform.parent;
			itemsub.transform.localScale = new Vector3 (1, 1, 1);
			itemsub.transform.localPosition = itemChild.transform.localPosition;
			UILabel lab = itemsub.transform.Find ("biaoti1").GetComponent<UILabel> ();
			;
			float labwidth = lab.width;
			lab.pivot = UIWidget.Pivot.Top;
			lab.overflowMethod = UILabel.Overflow.ResizeHeight;
			lab.width = 200;
			lab.text = strinfo [i];
			if (lab.printedSize.y >= m_LastMaxLabHeigh) {
				m_LastMaxLabHeigh = (int)lab.printedSize.y;
			}
			int checkcount = (strinfo.Count > 3) ? 2 : 1;
			if (i != 0) {
				lab.transform.localPosition -= new Vector3 (tmpwidth / (strinfo.Count - 1)/strinfo.Count/checkcount, 0, 0);
			}
			float diffwidth = 0;
			if (lab.width - labwidth > 20) {
				diffwidth = lab.width - labwidth;
			} else {
				diffwidth = 40f;
			}
			itemsub.transform.Find ("shuxian").GetComponent<UISprite> ().pivot = UIWidget.Pivot.Top;
			if (i >= strinfo.Count - 1) {
				itemsub.transform.Find ("shuxian").gameObject.SetActive (false);
			}
			itemsub.transform.localPosition += new Vector3 (i * (tmpwidth / (strinfo.Count - 1))  , 0, 0);
			itemsub.SetActive (true);

		}
		return strinfo.Count;
	}

	void Start () {
		
	}

	void Update () {
	}
}
