/*
 * Turns a click on a map cell into the matching popup, panel or server request. ClickAction finds
 * the entry in m_MapInfoList whose coordinates match the clicked key, then branches on the action
 * code. Codes without their own case fall into a shared branch. That branch measures the distance
 * from the main island, builds fleet and transport lists from PlayerData and switches again on the
 * same code. Many paths pass their final step to CheckHudun, which runs it at once, runs it only
 * after a confirmation popup, or shows a popup and never runs it. SpyTarget works out a buffed
 * travel time for the spy unit and opens the second expedition panel when the main island holds
 * such ships.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class UI_ExpeditionMain : MonoBehaviour
{
	/// <summary>
	/// The key is compared against each entry's x and y joined by an underscore, so it must use
	/// that same form; for example, x 12 and y 7 give "12_7". Codes 0 and 16 never read the
	/// looked-up entry.
	/// </summary>
	public void ClickAction(string xy, int _action)
	{
		// Runs before any branch, so an open detail page is closed before the next popup or panel
		// appears.
		CloseDetailPage();
		// Stays -1 when no entry's key matches; otherwise it holds the first matching position,
		// because the loop breaks on a hit.
		int _index = -1;
		for (int i = 0; i < m_MapInfoList.Count; i++)
		{
			if (m_MapInfoList[i].x + "_" + m_MapInfoList[i].y == xy)
			{
				_index = i;
				break;
			}
		}
		switch (_action)
		{
		// Opens the bottom panel in mode 0 without using the clicked cell.
		case 0:
			UIFactory.FindUI<UI_Bottom>().Init(0);
			break;
		// Checks run in this order: an occupied island (iInfo set) opens a role view, a templateId
		// below 1000 shows a help popup, and any other id is classified by its range.
		case 14:
		{
			int targetType = 0;
			if (m_MapInfoList[_index].iInfo != null)
			{
				UI_Bottom bottom = UIFactory.FindUI<UI_Bottom>();
				// The same three parameters, "2", the role id and "2", are added before Init(23),
				// as in case 11.
				bottom.AddInitParam("2");
				bottom.AddInitParam(m_MapInfoList[_index].iInfo.roleId.ToString());
				bottom.AddInitParam("2");
				bottom.Init(23);
			}
			else if (m_MapInfoList[_index].templateId < 1000)
			{
				UI_CaptainQuality.Create(1, GameLocalData.GetLocalText("Emptyislandhelp"));
			}
			else
			{
				// Range classification: 5001–6000 gives 0, 6001–7000 gives 1 and 2001–5000 gives
				// 2. Any other id is looked up as a creature, and Type 16 gives 3. Anything else
				// keeps the initial 0. Example: 3500 gives 2, and 7500 gives 3 only if its
				// creature Type is 16; otherwise it gives 0 and reaches ExpeditionPopup2.
				if (m_MapInfoList[_index].templateId > 5000 && m_MapInfoList[_index].templateId < 6001)
				{
					targetType = 0;
				}
				else if (m_MapInfoList[_index].templateId > 6000 && m_MapInfoList[_index].templateId < 7001)
				{
					targetType = 1;
				}
				else if (m_MapInfoList[_index].templateId > 2000 && m_MapInfoList[_index].templateId < 5001)
				{
					targetType = 2;
				}
				else if (GameLocalData.GetCreatureDBByID(m_MapInfoList[_index].templateId).Type == 16)
				{
					targetType = 3;
				}
				if (targetType == 2)
				{
					// Builds the monster detail view from the creature, monster group, drop and
					// jungle-times tables.
					MonsterDetailData monsterDetailData = new MonsterDetailData();
					monsterDetailData.tid = m_MapInfoList[_index].templateId;
					CreatureDB creatureDB = GameLocalData.GetCreatureDBByID(monsterDetailData.tid);
					monsterDetailData.name = creatureDB.Name;
					monsterDetailData.icon = creatureDB.Icon;
					monsterDetailData.x = m_MapInfoList[_index].x;
					monsterDetailData.y = m_MapInfoList[_index].y;
					monsterDetailData.des = creatureDB.Dsc;
					// The alliance gift, when present, goes into the drop list first as a single
					// special item of type 1 and count 1.
					if (creatureDB.AllianceGiftsId != string.Empty)
					{
						LootInfo giftLoot = new LootInfo();
						giftLoot.id = int.Parse(creatureDB.AllianceGiftsId);
						giftLoot.icon = GameLocalData.GetItemDBByID(giftLoot.id).Icon1;
						giftLoot.type = 1;
						giftLoot.cnt = 1;
						giftLoot.special = true;
						monsterDetailData.dropItem.Add(giftLoot);
					}
					MonsterGroupDB monsterGroupDB = GameLocalData.GetMonsterGroupDBByID(creatureDB.GroupId);
					// DropGroupId is a '|'-separated list of drop ids. Each drop adds its
					// resources (type 0), then its items (type 1), then its ships (type 2).
					if (monsterGroupDB.DropGroupId != string.Empty)
					{
						string[] dropGroupIds = monsterGroupDB.DropGroupId.Split('|');
						foreach (string dropGroupId in dropGroupIds)
						{
							DropDB dropDB = GameLocalData.GetDropDBByID(int.Parse(dropGroupId));
							if (dropDB.Resource != string.Empty)
							{
								// Each field holds ','-separated entries of the form "id|count".
								// For example, "5|100,6|50" adds id 5 with count 100 and id 6 with
								// count 50.
								string[] entries = dropDB.Resource.Split(',');
								foreach (string resourceEntry in entries)
								{
									string[] parts = resourceEntry.Split('|');
									LootInfo resourceLoot = new LootInfo();
									resourceLoot.id = int.Parse(parts[0]);
									// The loot type picks the icon table: typedef for resources,
									// item for items and units for ships.
									resourceLoot.icon = GameLocalData.GetTypedefDBByID(resourceLoot.id).icon;
									resourceLoot.type = 0;
									resourceLoot.cnt = int.Parse(parts[1]);
									monsterDetailData.dropItem.Add(resourceLoot);
								}
							}
							if (dropDB.Item != string.Empty)
							{
								string[] entries = dropDB.Item.Split(',');
								foreach (string itemEntry in entries)
								{
									string[] parts = itemEntry.Split('|');
									LootInfo itemLoot = new LootInfo();
									itemLoot.id = int.Parse(parts[0]);
									itemLoot.icon = GameLocalData.GetItemDBByID(itemLoot.id).Icon1;
									itemLoot.type = 1;
									itemLoot.cnt = int.Parse(parts[1]);
									monsterDetailData.dropItem.Add(itemLoot);
								}
							}
							if (dropDB.Ship != string.Empty)
							{
								string[] entries = dropDB.Ship.Split(',');
								foreach (string shipEntry in entries)
								{
									string[] parts = shipEntry.Split('|');
									LootInfo shipLoot = new LootInfo();
									shipLoot.id = int.Parse(parts[0]);
									shipLoot.icon = GameLocalData.GetUnitsDBByID(shipLoot.id).Icon;
									shipLoot.type = 2;
									shipLoot.cnt = int.Parse(parts[1]);
									monsterDetailData.dropItem.Add(shipLoot);
								}
							}
						}
					}
					JungleTimesDB jungleTimes = GameLocalData.GetJungleTimes(monsterDetailData.tid);
					// The cost is PhysicalCapacity adjusted by the AddtiliCost buff for the mother
					// island, then truncated to an int.
					monsterDetailData.costTili = (int)PlayerData.GetTrueNumByBuff(jungleTimes.PhysicalCapacity, GameLocalData.BUFFTYPE.AddtiliCost, PlayerData.GetMotherIslandID(), false);
					// UseItemId has the form "id|count". With fewer than two parts, costItem and
					// costItemCnt keep their defaults.
					string[] useItem = jungleTimes.UseItemId.Split('|');
					if (useItem.Length > 1)
					{
						monsterDetailData.costItem = int.Parse(useItem[0]);
						monsterDetailData.costItemCnt = int.Parse(useItem[1]);
					}
					UI_MonsterDetail.Create(monsterDetailData);
				}
				else if (targetType == 3)
				{
					// Type 3 opens the bottom panel in mode 38, passing templateId, x and y as
					// strings.
					UI_Bottom bottom = UIFactory.FindUI<UI_Bottom>();
					bottom.AddInitParam(m_MapInfoList[_index].templateId.ToString());
					bottom.AddInitParam(m_MapInfoList[_index].x.ToString());
					bottom.AddInitParam(m_MapInfoList[_index].y.ToString());
					bottom.Init(38);
				}
				else
				{
					// Types 0 and 1, and ids left unclassified at 0, open ExpeditionPopup2 with
					// the cell id, the type, the creature name and templateId.
					UI_ExpeditionPopup2.CreateExpeditionPopup2(m_MapInfoList[_index].id, targetType, GameLocalData.GetCreatureDBByID(m_MapInfoList[_index].templateId).Name, m_MapInfoList[_index].templateId);
				}
			}
			break;
		}
		default:
		{
			// Every other outer code prepares shared data here, then switches on _action again.
			string playername = string.Empty;
			// A name is kept only when it contains '#', and only the text before the first '#'.
			// For example, "Ann#42" gives "Ann"; otherwise playername stays empty.
			if (m_MapInfoList[_index].iInfo != null && m_MapInfoList[_index].iInfo.name.Contains("#"))
			{
				playername = m_MapInfoList[_index].iInfo.name.Split('#')[0];
			}
			int originX = 0;
			int originY = 0;
			// In course mode the origin is fixed at 450,450; otherwise it is the main island's
			// position.
			if (m_CourseMode)
			{
				originX = 450;
				originY = 450;
			}
			else
			{
				originX = PlayerData.IslandList[PlayerData.MainLandIndex].x;
				originY = PlayerData.IslandList[PlayerData.MainLandIndex].y;
			}
			// The Euclidean grid distance is scaled by the PerPointDistance setting and truncated.
			// For example, from 450,450 to 453,454 the grid distance is sqrt(9+16)=5, so a setting
			// of 10 gives dis 50.
			int dis = (int)(Mathf.Sqrt((m_MapInfoList[_index].x - originX) * (m_MapInfoList[_index].x - originX) + (m_MapInfoList[_index].y - originY) * (m_MapInfoList[_index].y - originY)) * (float)int.Parse(GameLocalData.GetSettingDBByParam("PerPointDistance").Value));
			List<FleetData> fleetList = new List<FleetData>();
			// Only teams belonging to the main island, found by its id, become fleet entries.
			List<TeamInfo> teams = PlayerData.TeamDic[PlayerData.IslandList[PlayerData.MainLandIndex].id];
			for (int teamIndex = 0; teamIndex < teams.Count; teamIndex++)
			{
				int shipCount = 0;
				int carry = 0;
				for (int infoIndex = 0; infoIndex < teams[teamIndex].info.Count; infoIndex++)
				{
					// Three ships with Carry 100 plus two with Carry 50 give shipCount 5 and carry
					// 400.
					shipCount += teams[teamIndex].info[infoIndex].count;
					carry += teams[teamIndex].info[infoIndex].count * GameLocalData.GetUnitsDBByID(teams[teamIndex].info[infoIndex].tempId).Carry;
				}
				TeamInfo teamInfo = PlayerData.GetTeamInfo(teams[teamIndex].id);
				// The default icon id is used unless the team has a leader (leaderId > 0), in
				// which case the leader's hero icon is used.
				int icon = 51000;
				if (teamInfo.leaderId > 0)
				{
					Captain captain = PlayerData.GetCaptain(teamInfo.leaderId);
					HerosDB herosDB = GameLocalData.GetHerosDBByID(captain.tmpId);
					icon = herosDB.Icon;
				}
				// Carry is passed after the AddCarryPer buff, with a zero position and false for
				// the flag.
				fleetList.Add(FleetData.CreateData(teams[teamIndex].id, icon, teams[teamIndex].name, shipCount, teams[teamIndex].status, teams[teamIndex].action, teams[teamIndex].endTime, new Vector2(0f, 0f), false, (int)PlayerData.GetTrueNumByBuff(carry, GameLocalData.BUFFTYPE.AddCarryPer, PlayerData.GetMotherIslandID(), true)));
			}
			List<TransportData> transportList = new List<TransportData>();
			// The list starts with typedef ids 5, 6 and 7, paired with the island's kuangshi, qiti
			// and shiyou amounts truncated to int. Stored items follow.
			transportList.Add(TransportData.CreateData(5, GameLocalData.GetTypedefDBByID(5).icon, GameLocalData.GetLocalText(GameLocalData.GetTypedefDBByID(5).Name), (int)PlayerData.IslandList[PlayerData.MainLandIndex].kuangshi));
			transportList.Add(TransportData.CreateData(6, GameLocalData.GetTypedefDBByID(6).icon, GameLocalData.GetLocalText(GameLocalData.GetTypedefDBByID(6).Name), (int)PlayerData.IslandList[PlayerData.MainLandIndex].qiti));
			transportList.Add(TransportData.CreateData(7, GameLocalData.GetTypedefDBByID(7).icon, GameLocalData.GetLocalText(GameLocalData.GetTypedefDBByID(7).Name), (int)PlayerData.IslandList[PlayerData.MainLandIndex].shiyou));
			List<StorageInfo> storageList = PlayerData.StorageInfoDic[PlayerData.IslandList[PlayerData.MainLandIndex].id];
			for (int storageIndex = 0; storageIndex < storageList.Count; storageIndex++)
			{
				ItemDB itemDB = GameLocalData.GetItemDBByID(storageList[storageIndex].templateId);
				// Stored item ids are offset by 1000, so templateId 200 appears as 1200. Each
				// item's Space value is passed with it.
				transportList.Add(TransportData.CreateData(storageList[storageIndex].templateId + 1000, itemDB.Icon1, GameLocalData.GetLocalText(itemDB.Name), (int)storageList[storageIndex].count, 0L, itemDB.Space));
			}
			switch (_action)
			{
			case 3:
				// An occupied island created less than 3 days ago and below level 4 needs an extra
				// confirmation first. The break skips the stamina and item checks below for that
				// target.
				if (m_MapInfoList[_index].iInfo != null && TimeTools.GetDaysFromSpanTime(m_MapInfoList[_index].iInfo.createTime, ServerData.SystemTime) < 3 && m_MapInfoList[_index].iInfo.level < 4)
				{
					UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, GameLocalData.GetLocalText("atkerrplayer"), string.Empty, delegate
					{
						CheckHudun(_index, delegate
						{
							UI_Expedition1.CreateExpedition1(Expedition1Data.CreateData(_action, string.Empty, playername, new Vector2(m_MapInfoList[_index].x, m_MapInfoList[_index].y), dis, 0, 0, 0, 0, fleetList, transportList, m_MapInfoList[_index].templateId));
						});
					}));
					break;
				}
				// Only templateIds 2001–5000 are checked for stamina and required items before
				// launching.
				if (m_MapInfoList[_index].templateId > 2000 && m_MapInfoList[_index].templateId < 5001)
				{
					JungleTimesDB jungleTimes = GameLocalData.GetJungleTimes(m_MapInfoList[_index].templateId);
					// If the buffed cost exceeds GetTili, the expedition does not open. Instead
					// the player sees either a limit message or a purchase offer, and the break
					// below stops the launch.
					if (jungleTimes != null && (int)PlayerData.GetTrueNumByBuffFloat(jungleTimes.PhysicalCapacity, GameLocalData.BUFFTYPE.AddtiliCost, PlayerData.GetMotherIslandID(), false) > PlayerData.GetTili())
					{
						// The number of purchases already made is compared with the PhysicalTime
						// allowance of the player's VIP level.
						if (PlayerData.RoleInfo.tiliusercount >= GameLocalData.GetVipDBByLv(PlayerData.VipInfo.lv).PhysicalTime)
						{
							UI_Tips.MessageHint(null, GameLocalData.GetLocalText("buytiliMax"));
						}
						else
						{
							ShopDB shopDB = GameLocalData.GetShopDBByID(60);
							// The second '|' field of shop entry 60's Commodity is the id of the
							// item it grants.
							ItemDB tiliItem = GameLocalData.GetItemDBByID(int.Parse(shopDB.Commodity.Split('|')[1]));
							int hadcount = PlayerData.GetItemInfoCnt(tiliItem.Id);
							UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("tiliover1"), GameLocalData.GetLocalText(tiliItem.Name), hadcount, shopDB.Price), string.Empty, delegate
							{
								CheckHudun(_index, delegate
								{
									StartCoroutine(NetCmd.AddTili(delegate
									{
										// hadcount was captured when the popup was built. The
										// local purchase counter rises only when the player held
										// none of the item at that point.
										if (hadcount <= 0)
										{
											PlayerData.RoleInfo.tiliusercount++;
										}
										UI_Expedition1.CreateExpedition1(Expedition1Data.CreateData(_action, string.Empty, playername, new Vector2(m_MapInfoList[_index].x, m_MapInfoList[_index].y), dis, 0, 0, 0, 0, fleetList, transportList, m_MapInfoList[_index].templateId));
									}));
								});
							}));
						}
						break;
					}
					// A required item given as "id|count" must be owned in at least that count;
					// otherwise a hint is shown and nothing opens.
					if (jungleTimes != null && jungleTimes.UseItemId != string.Empty)
					{
						string[] useItem = jungleTimes.UseItemId.Split('|');
						int ownedCount = PlayerData.GetItemInfoCnt(int.Parse(useItem[0]));
						ItemDB useItemDB = GameLocalData.GetItemDBByID(int.Parse(useItem[0]));
						if (ownedCount < int.Parse(useItem[1]))
						{
							UI_Tips.MessageHint(null, string.Format(GameLocalData.GetLocalText("ItemNotenought"), GameLocalData.GetLocalText(useItemDB.Name)));
							break;
						}
					}
				}
				// Reached when no earlier check broke out of the case.
				CheckHudun(_index, delegate
				{
					UI_Expedition1.CreateExpedition1(Expedition1Data.CreateData(_action, string.Empty, playername, new Vector2(m_MapInfoList[_index].x, m_MapInfoList[_index].y), dis, 0, 0, 0, 0, fleetList, transportList, m_MapInfoList[_index].templateId));
				});
				break;
			case 1:
			{
				GatherDB gatherDB = GameLocalData.GetGatherDBByID(m_MapInfoList[_index].templateId);
				// TechnologyId has the form "techId|level". The mother island's science must exist
				// at that level or higher, or a hint shows the needed technology and level.
				if (gatherDB != null && gatherDB.TechnologyId != string.Empty)
				{
					string[] techRequirement = gatherDB.TechnologyId.Split('|');
					ScienceInfo scienceInfo = PlayerData.GetScienceInfoByTid(PlayerData.GetMotherIslandID(), int.Parse(techRequirement[0]));
					if (scienceInfo == null || scienceInfo.level < int.Parse(techRequirement[1]))
					{
						TechnologyDB technologyDB = GameLocalData.GetTechnologyDBByTIDLV(int.Parse(techRequirement[0]), int.Parse(techRequirement[1]));
						UI_Tips.MessageHint(base.gameObject, string.Format(GameLocalData.GetLocalText("caijierrtips"), GameLocalData.GetLocalText(technologyDB.name), int.Parse(techRequirement[1])));
						break;
					}
				}
				// The CheckHudun gate applies only when the cell's rInfo or iInfo has a role id
				// above 0 outside the player's alliance. Otherwise the expedition opens directly.
				if ((m_MapInfoList[_index].rInfo != null && m_MapInfoList[_index].rInfo.roleId > 0 && !PlayerData.IsInOneAlliance(m_MapInfoList[_index].rInfo.roleId)) || (m_MapInfoList[_index].iInfo != null && m_MapInfoList[_index].iInfo.roleId > 0 && !PlayerData.IsInOneAlliance(m_MapInfoList[_index].iInfo.roleId)))
				{
					CheckHudun(_index, delegate
					{
						UI_Expedition1.CreateExpedition1(Expedition1Data.CreateData(_action, string.Empty, playername, new Vector2(m_MapInfoList[_index].x, m_MapInfoList[_index].y), dis, 0, 0, 0, 0, fleetList, transportList, m_MapInfoList[_index].templateId));
					});
				}
				else
				{
					UI_Expedition1.CreateExpedition1(Expedition1Data.CreateData(_action, string.Empty, playername, new Vector2(m_MapInfoList[_index].x, m_MapInfoList[_index].y), dis, 0, 0, 0, 0, fleetList, transportList, m_MapInfoList[_index].templateId));
				}
				break;
			}
			case 13:
				// Both paths go through CheckHudun, then UI_Assemble. The minutes it returns are
				// passed as the last argument to Expedition1Data.
				if (m_MapInfoList[_index].iInfo != null && TimeTools.GetDaysFromSpanTime(m_MapInfoList[_index].iInfo.createTime, ServerData.SystemTime) < 3 && m_MapInfoList[_index].iInfo.level < 4)
				{
					CheckHudun(_index, delegate
					{
						UI_Assemble.Create(m_MapInfoList[_index].iInfo.icon, m_MapInfoList[_index].iInfo.name, m_MapInfoList[_index].iInfo.guildName, m_MapInfoList[_index].x, m_MapInfoList[_index].y, delegate(int mins)
						{
							UI_Expedition1.CreateExpedition1(Expedition1Data.CreateData(_action, string.Empty, playername, new Vector2(m_MapInfoList[_index].x, m_MapInfoList[_index].y), dis, 0, 0, 0, 0, fleetList, transportList, m_MapInfoList[_index].templateId, mins));
						});
					});
				}
				else
				{
					CheckHudun(_index, delegate
					{
						if (m_MapInfoList[_index].iInfo != null)
						{
							UI_Assemble.Create(m_MapInfoList[_index].iInfo.icon, m_MapInfoList[_index].iInfo.name, m_MapInfoList[_index].iInfo.guildName, m_MapInfoList[_index].x, m_MapInfoList[_index].y, delegate(int mins)
							{
								UI_Expedition1.CreateExpedition1(Expedition1Data.CreateData(_action, string.Empty, playername, new Vector2(m_MapInfoList[_index].x, m_MapInfoList[_index].y), dis, 0, 0, 0, 0, fleetList, transportList, m_MapInfoList[_index].templateId, mins));
							});
						}
						else
						{
							// With no iInfo, only a creature of Type 16 opens the assemble view;
							// any other cell does nothing after the check.
							CreatureDB creatureDB = GameLocalData.GetCreatureDBByID(m_MapInfoList[_index].templateId);
							if (creatureDB != null && creatureDB.Type == 16)
							{
								UI_Assemble.Create(creatureDB.Icon, GameLocalData.GetLocalText(creatureDB.Name), string.Empty, m_MapInfoList[_index].x, m_MapInfoList[_index].y, delegate(int mins)
								{
									UI_Expedition1.CreateExpedition1(Expedition1Data.CreateData(_action, string.Empty, playername, new Vector2(m_MapInfoList[_index].x, m_MapInfoList[_index].y), dis, 0, 0, 0, 0, fleetList, transportList, m_MapInfoList[_index].templateId, mins));
								});
							}
						}
					});
				}
				break;
			case 4:
				// The trailing true lets CheckHudun ignore the target's hudunType, so this code is
				// not blocked by it.
				CheckHudun(_index, delegate
				{
					UI_Expedition1.CreateExpedition1(Expedition1Data.CreateData(_action, string.Empty, playername, new Vector2(m_MapInfoList[_index].x, m_MapInfoList[_index].y), dis, 0, 0, 0, 0, fleetList, transportList, m_MapInfoList[_index].templateId));
				}, true);
				break;
			case 15:
				CheckHudun(_index, delegate
				{
					// The view type is 1 when the cell's yInfo belongs to the current role, and 2
					// otherwise.
					int viewType = 2;
					if (m_MapInfoList[_index].yInfo.roleId == PlayerData.Roleid)
					{
						viewType = 1;
					}
					UI_Yiji.Create(viewType, m_MapInfoList[_index].x, m_MapInfoList[_index].y);
				}, true);
				break;
			case 7:
				CheckHudun(_index, delegate
				{
					SpyTarget(dis, playername, _index);
				});
				break;
			default:
				// Any inner code not listed above opens the expedition panel without calling
				// CheckHudun.
				UI_Expedition1.CreateExpedition1(Expedition1Data.CreateData(_action, string.Empty, playername, new Vector2(m_MapInfoList[_index].x, m_MapInfoList[_index].y), dis, 0, 0, 0, 0, fleetList, transportList, m_MapInfoList[_index].templateId));
				break;
			}
			break;
		}
		case 9:
		{
			// type becomes 1 once a team with arrX above 0 is found. That team must either have an
			// action other than 13, or action 13 with a LineInfoList entry for its id. The paired
			// breaks then leave both loops.
			int type = 0;
			// The keys are copied into a list so the islands can be visited by index.
			List<long> islandIds = new List<long>(PlayerData.TeamDic.Keys);
			for (int islandIndex = 0; islandIndex < islandIds.Count; islandIndex++)
			{
				for (int teamIndex = 0; teamIndex < PlayerData.TeamDic[islandIds[islandIndex]].Count; teamIndex++)
				{
					if (PlayerData.TeamDic[islandIds[islandIndex]][teamIndex].arrX > 0)
					{
						if (PlayerData.TeamDic[islandIds[islandIndex]][teamIndex].action == 13)
						{
							for (int lineIndex = 0; lineIndex < PlayerData.LineInfoList.Count; lineIndex++)
							{
								if (PlayerData.LineInfoList[lineIndex].teamId == PlayerData.TeamDic[islandIds[islandIndex]][teamIndex].id)
								{
									type = 1;
									break;
								}
							}
						}
						else
						{
							type = 1;
						}
					}
					if (type == 1)
					{
						break;
					}
				}
				if (type == 1)
				{
					break;
				}
			}
			ShopDB sdb = GameLocalData.GetShopDBByID(2);
			// The second '|' field of shop entry 2's Commodity gives the item whose owned count is
			// shown and checked.
			int itemId = int.Parse(sdb.Commodity.Split('|')[1]);
			ItemDB item = GameLocalData.GetItemDBByID(itemId);
			int cnt = PlayerData.GetItemInfoCnt(itemId);
			string islandTypeText = string.Empty;
			if (PlayerData.IslandList[PlayerData.MainLandIndex].type == 1)
			{
				islandTypeText = GameLocalData.GetLocalText("mainland");
			}
			else
			{
				islandTypeText = GameLocalData.GetLocalText("subland");
			}
			bool isSpec = false;
			for (int specIndex = 0; specIndex < m_MapSpec.Count; specIndex++)
			{
				// Area has the form "minX|maxX|minY|maxY", with both ends included. For example,
				// "100|200|100|200" contains a cell at 150,200.
				string[] area = m_MapSpec[specIndex].Area.Split('|');
				if (m_MapInfoList[_index].x >= int.Parse(area[0]) && m_MapInfoList[_index].x <= int.Parse(area[1]) && m_MapInfoList[_index].y >= int.Parse(area[2]) && m_MapInfoList[_index].y <= int.Parse(area[3]))
				{
					isSpec = true;
					break;
				}
			}
			UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("zhidingbanjia"), cnt, sdb.Price, m_MapInfoList[_index].x, m_MapInfoList[_index].y, islandTypeText, PlayerData.IslandList[PlayerData.MainLandIndex].x, PlayerData.IslandList[PlayerData.MainLandIndex].y), string.Empty, delegate
			{
				// The move is refused only when the player owns none of the item and also lacks
				// diamonds for the price; either one is enough to proceed.
				if (cnt <= 0 && PlayerData.RoleInfo.diamond < sdb.Price)
				{
					UI_Tips.MessageHint(base.gameObject, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("Diamond")));
				}
				else if (type == 1)
				{
					// When type is 1, a second confirmation is shown before BanjiaPoint is sent.
					UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, GameLocalData.GetLocalText("banjiajiesanjijie"), string.Empty, delegate
					{
						StartCoroutine(NetCmd.BanjiaPoint(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_MapInfoList[_index].x, m_MapInfoList[_index].y, delegate
						{
						}));
					}));
				}
				else
				{
					// In a special area, with a positive span left until protectendtime, an extra
					// confirmation is shown first. On success both local protection times are
					// cleared.
					int spanTime = TimeTools.GetSpanTime(PlayerData.IslandList[PlayerData.MainLandIndex].protectendtime);
					if (isSpec && spanTime > 0)
					{
						UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, GameLocalData.GetLocalText("teshuquyujchd"), string.Empty, delegate
						{
							StartCoroutine(NetCmd.BanjiaPoint(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_MapInfoList[_index].x, m_MapInfoList[_index].y, delegate
							{
								PlayerData.IslandList[PlayerData.MainLandIndex].protectbegintime = 0L;
								PlayerData.IslandList[PlayerData.MainLandIndex].protectendtime = 0L;
							}));
						}));
					}
					else
					{
						StartCoroutine(NetCmd.BanjiaPoint(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_MapInfoList[_index].x, m_MapInfoList[_index].y, delegate
						{
						}));
					}
				}
			}));
			break;
		}
		case 11:
		{
			UI_Bottom bottom = UIFactory.FindUI<UI_Bottom>();
			bottom.AddInitParam("2");
			// Uses the same three parameters and mode 23 as the occupied-island path of case 14.
			bottom.AddInitParam(m_MapInfoList[_index].iInfo.roleId.ToString());
			bottom.AddInitParam("2");
			bottom.Init(23);
			break;
		}
		case 12:
		{
			// If one of the player's islands sits on this cell with an expedition count above 0, a
			// hint is shown and the method returns.
			for (int islandIndex = 0; islandIndex < PlayerData.IslandList.Count; islandIndex++)
			{
				if (PlayerData.IslandList[islandIndex].x == m_MapInfoList[_index].x && PlayerData.IslandList[islandIndex].y == m_MapInfoList[_index].y && PlayerData.GetExpeditionNum(PlayerData.IslandList[islandIndex].id) > 0)
				{
					UI_Tips.MessageHint(base.gameObject, GameLocalData.GetLocalText("canNotForgiveIsland1"));
					return;
				}
			}
			// After confirmation and a successful Fangqidaoyu request, the island is removed from
			// local data and DataHasChanged is signalled.
			UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(3, GameLocalData.GetLocalText("ForgiveIslandContent"), GameLocalData.GetLocalText("Forgive"), delegate
			{
				StartCoroutine(NetCmd.Fangqidaoyu(m_MapInfoList[_index].x, m_MapInfoList[_index].y, delegate
				{
					PlayerData.GiveupIsland(m_MapInfoList[_index].x, m_MapInfoList[_index].y);
					PlayerData.DataHasChanged();
				}));
			}, 10));
			break;
		}
		case 16:
			// Opens the bottom panel in mode 39 without using the clicked cell.
			UIFactory.FindUI<UI_Bottom>().Init(39);
			break;
		}
	}

	/// <summary>
	/// Decides whether callback runs at once, after confirmation, or never. When the main island
	/// has a positive span left until protectendtime, a target with iInfo whose hudunType is above
	/// 0 (with isxiefang false) gets a popup that does nothing. Any other iInfo target, a
	/// role-owned rInfo target, or a Type 16 creature gets a confirmation that runs callback. Every
	/// other cell runs it directly.
	/// </summary>
	private void CheckHudun(int _index, Action callback, bool isxiefang = false)
	{
		string text = string.Empty;
		if (TimeTools.GetSpanTime(PlayerData.IslandList[PlayerData.MainLandIndex].protectendtime) > 0)
		{
			if (m_MapInfoList[_index].iInfo != null)
			{
				if (m_MapInfoList[_index].iInfo.hudunType > 0 && !isxiefang)
				{
					text = GameLocalData.GetLocalText("atkWarning2");
					int type = 2;
					string title = text;
					string buttonText = string.Empty;
					// This popup's handler is empty, so callback is never run on this path.
					UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(type, title, buttonText, delegate
					{
					}));
				}
				else
				{
					text = GameLocalData.GetLocalText("atkWarning1");
					UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, text, GameLocalData.GetLocalText("Expedition"), delegate
					{
						callback();
					}));
				}
			}
			else if (m_MapInfoList[_index].rInfo != null && m_MapInfoList[_index].rInfo.roleId > 0)
			{
				text = GameLocalData.GetLocalText("atkWarning1");
				UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, text, GameLocalData.GetLocalText("Expedition"), delegate
				{
					callback();
				}));
			}
			else
			{
				// Reached only for cells with no iInfo and no rInfo owned by a role id above 0.
				CreatureDB creatureDBByID = GameLocalData.GetCreatureDBByID(m_MapInfoList[_index].templateId);
				if (creatureDBByID.Type == 16)
				{
					text = GameLocalData.GetLocalText("atkWarning1");
					UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, text, GameLocalData.GetLocalText("Expedition"), delegate
					{
						callback();
					}));
				}
				else
				{
					callback();
				}
			}
		}
		else if (m_MapInfoList[_index].iInfo != null && m_MapInfoList[_index].iInfo.hudunType > 0 && !isxiefang)
		{
			// Without a positive protection span, only the target's hudunType can block, and
			// isxiefang true bypasses it.
			text = GameLocalData.GetLocalText("atkWarning2");
			int type2 = 2;
			string title2 = text;
			string buttonText2 = string.Empty;
			UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(type2, title2, buttonText2, delegate
			{
			}));
		}
		else
		{
			callback();
		}
	}

	/// <summary>
	/// The spy unit's MarchSpeed is buffed by AddShipSpe and AlShipSpeed for the main island.
	/// Travel time is dis times 50 divided by that speed, then adjusted by JianFleetSpe. For
	/// example, dis 50 at speed 25 gives 100 before that adjustment.
	/// </summary>
	private void SpyTarget(int dis, string playername, int _index)
	{
		int speed = 0;
		int travelTime = 0;
		UnitsDB unitsDBByID = GameLocalData.GetUnitsDBByID(GameLocalData.SpyUnitID);
		long markingSpeed = unitsDBByID.MarchSpeed;
		List<GameLocalData.BUFFTYPE> buffTypes = new List<GameLocalData.BUFFTYPE>();
		buffTypes.Add(GameLocalData.BUFFTYPE.AddShipSpe);
		buffTypes.Add(GameLocalData.BUFFTYPE.AlShipSpeed);
		int buffedSpeed = (int)PlayerData.GetTrueNumByBuff(markingSpeed, buffTypes, PlayerData.IslandList[PlayerData.MainLandIndex].id, true, 1);
		speed = buffedSpeed;
		travelTime = (int)PlayerData.GetTrueNumByBuff((float)dis * 50f / (float)speed, GameLocalData.BUFFTYPE.JianFleetSpe, PlayerData.IslandList[PlayerData.MainLandIndex].id, false);
		SpaceShipInfo spaceShipInfo = PlayerData.GetSpaceShipInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, GameLocalData.SpyUnitID);
		// The panel opens only when the main island holds at least one spy-unit ship; otherwise a
		// hint is shown.
		if (spaceShipInfo != null && spaceShipInfo.count > 0)
		{
			UI_Expedition2.CreateExpedition2(Expedition2Data.CreateData(string.Empty, playername, dis, travelTime, 0, spaceShipInfo.count, 0, m_MapInfoList[_index].x, m_MapInfoList[_index].y));
		}
		else
		{
			UI_Tips.MessageHint(base.gameObject, GameLocalData.GetLocalText("noSpyMachine"));
		}
	}
}
