/*
 * Adds or removes negative keywords on search-engine plans or units, in batches grouped by
 * account. Each public method checks every row, fetches each plan or unit once per account through
 * the cached API, and edits its negative-word arrays in memory. It then sends one update call per
 * account and folds the service results into a combined message. Rows hold their own outcome in
 * OperateResult/OperateMsg, and a row with a result already set is skipped. A failing pass is
 * retried up to five times, with a one-second pause between attempts.
 */
using SEAPICommons.common;
using NorraTor.Function;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NorraTor.RENTETIX.Operate
{
	public class NegativeOperate : BaseOperate
	{
		/// <summary>
		/// Applies every pending row to its plan, adding the word when AddOrDel is true and
		/// removing it when false. The returned object carries only the messages from the last
		/// attempt, because it is rebuilt at the top of each pass. It is marked 错误 once five
		/// attempts have failed.
		/// </summary>
		public Entity.OperateInfo UpdatePlan(List<Entity.OperateInfo> plans, bool AddOrDel)
		{
			Entity.OperateInfo rslt = new Entity.OperateInfo();
			int tryTimes = 0;
			// Both phases share tryTimes, so five failures across preprocessing and sending end
			// the loop.
			while (tryTimes < 5)
			{
				bool pre_sucess = true;
				rslt = new Entity.OperateInfo();
				//预处理数据
				Dictionary<string, SEPlanCollection> accountPlansDic = new Dictionary<string, SEPlanCollection>();
				Dictionary<string, List<Entity.OperateInfo>> accountDataInfosDic = new Dictionary<string, List<Entity.OperateInfo>>();
				try
				{
					for (int i = 0; i < plans.Count; i++)
					{
						// The rows are expected to be NegativeInfo instances; this method reads
						// fields that exist only on that type.
						Entity.NegativeInfo plan = plans[i] as Entity.NegativeInfo;
						var maxWordCount = GetMaxWordCountByMediaID(plan.MediaID);

						// Rows marked in an earlier attempt, or rejected by validation, already
						// have a result, so a retry skips them instead of applying the same edit
						// again.
						if (!string.IsNullOrEmpty(plan.OperateResult))
						{
							continue;
						}

						//检查关键词格式
						if (!checkPlan_Add(plan))
						{
							// Errors from all invalid rows are collected into the message, not
							// just the first one.
							rslt.OperateMsg += GetErrorMsg(plans[i]); //数据校验出错。使用预处理校验规则，如有多条数据发生错误，则全部返回出错信息，而不是只返回第一条错误信息。
							continue;
						}

						if (!accountPlansDic.ContainsKey(plan.AccName))
						{
							accountPlansDic.Add(plan.AccName, new SEPlanCollection());
							accountDataInfosDic.Add(plan.AccName, new List<Entity.OperateInfo>());
						}
						// checkPlan_Add has already required a working API for this account, and a
						// successful lookup is kept in the cache, so this call returns that cached
						// instance.
						var api = RENTETIXCache.GetAPIPro(plan.AccName);

						// Each plan is fetched once per account and then reused, so several rows
						// for the same plan edit one object and go out in a single update.
						if (!accountPlansDic[plan.AccName].Contains(plan.PlanName, plan.MediaID))
						{
							var plansArr = api.clService.GetPlanByName(new string[] { plan.PlanName });
							if (plansArr != null && plansArr.Length > 0 && plansArr[0] != null)
							{
								((SEPlanBaiduV2)plansArr[0]).PlanLine = plan.LineNum;
								accountPlansDic[plan.AccName].Add(plansArr[0]);
							}
							else
							{
								plan.OperateResult = "忽略";
								plan.OperateMsg = "计划不存在";
							}
						}

						// This check is false when the plan was not found just above, so such a
						// row skips all edits and keeps its 计划不存在 result.
						if (accountPlansDic[plan.AccName].Contains(plan.PlanName, plan.MediaID))
						{
							var plansArr = accountPlansDic[plan.AccName].ToArray();

							List<string> nw = new List<string>();
							foreach (var tmp in plansArr)
							{
								// The match uses the plan name only, so MediaID plays no part in
								// picking the cached plan.
								if (((SEPlanBaiduV2)tmp).PlanName == plan.PlanName)
								{

									//否定词
									if (plan.NegativeWordMatchType.Equals("否定"))
									{
										if (((SEPlanBaiduV2)tmp).NegativeWords != null)
										{
											nw = ((SEPlanBaiduV2)tmp).NegativeWords.ToList();
										}
										if (AddOrDel)
										{
											// Example: for MediaID 1 the limit is 200, so a plan
											// that already has 200 negative words is skipped; for
											// any other MediaID it is skipped at 100.
											if (nw.Count >= maxWordCount)
											{
												plan.OperateResult = "忽略";
												plan.OperateMsg = "超出否定词数量";
												// This continue moves on to the next cached plan in
												// the inner loop, so the row still reaches the
												// per-account list below.
												continue;
											}
											else
											{
												// A word already in the list is not added again; the
												// row is marked 忽略 instead.
												if (!nw.Contains(plan.NegativeWord))
												{
													nw.Add(plan.NegativeWord);
													((SEPlanBaiduV2)tmp).NegativeWords = nw.ToArray();
												}
												else
												{
													plan.OperateResult = "忽略";
													plan.OperateMsg = "已存在的否定词";
												}
											}
										}
										else
										{
											// Removal works only on an exact string match against
											// the current list.
											if (nw.Contains(plan.NegativeWord))
											{
												nw.Remove(plan.NegativeWord);
												((SEPlanBaiduV2)tmp).NegativeWords = nw.ToArray();
											}
											else
											{
												plan.OperateResult = "忽略";
												plan.OperateMsg = "不存在的否定词";
											}
										}

									}
									else if (plan.NegativeWordMatchType.Equals("精确否定"))
									{
										if (((SEPlanBaiduV2)tmp).ExactNegativeWords != null)
										{
											nw = ((SEPlanBaiduV2)tmp).ExactNegativeWords.ToList();
										}
										if (AddOrDel)
										{
											if (nw.Count >= maxWordCount)
											{
												plan.OperateResult = "忽略";
												plan.OperateMsg = "超出精确否定词数量";
												continue;
											}
											else
											{
												if (!nw.Contains(plan.NegativeWord))
												{
													nw.Add(plan.NegativeWord);
													((SEPlanBaiduV2)tmp).ExactNegativeWords = nw.ToArray();
												}
												else
												{
													plan.OperateResult = "忽略";
													plan.OperateMsg = "已存在的精确否定词";
												}

											}
										}
										else
										{
											if (nw.Contains(plan.NegativeWord))
											{
												nw.Remove(plan.NegativeWord);
												((SEPlanBaiduV2)tmp).ExactNegativeWords = nw.ToArray();
											}
											else
											{
												plan.OperateResult = "忽略";
												plan.OperateMsg = "不存在的精确否定词";
											}
										}

									}
								}

							}
						}
						// Every row that passed validation is added here, including rows marked
						// 忽略. GetResultForNegative receives them together with the service result.
						accountDataInfosDic[plan.AccName].Add(plan);
					}
				}
				catch (Exception ex)
				{
					// A preprocessing failure discards this pass's collections. The whole batch is
					// rebuilt on the next attempt, and only rows without a result are processed
					// again.
					pre_sucess = false;
					tryTimes++;
					CLLog.Error("更新计划.预处理数据时发生错误！", ex);
					rslt.OperateMsg += string.Format("第{0}次操作\r\n更新计划.预处理数据时发生错误！错误原因：\r\n{1}", tryTimes, ex.Message);
					System.Threading.Thread.Sleep(1000);
				}

				if (pre_sucess)
				{
					try
					{
						if (accountPlansDic.Count > 0)
						{
							foreach (string accname in accountPlansDic.Keys)
							{
								string errPreFix = string.Empty;

								var api = RENTETIXCache.GetAPIPro(accname);
								if (api == null)
								{
									continue; //该账户不在e源账户列表里，无法更新。
								}

								SEPlan[] accPlans = accountPlansDic[accname].ToArray();

								if (accPlans == null || accPlans.Length <= 0)
								{
									continue;
								}
								else
								{
									errPreFix = getErrPreFix(api.SE); //不同的搜索引擎对应的错误提示前缀可能不同。百度以desc/message结尾，但360等以error为结尾。
									// All plans changed for one account go out in one update call.
									var sRslt = api.clService.UpdatePlan(accPlans);
									var cacheData = BaseOperate.GetResultForNegative(sRslt, accountDataInfosDic[accname], errPreFix);
									//修改接口返回消息
									rslt.OperateMsg += string.Format("【{0}账户更新计划】{1}\r\n{2}", accname, cacheData.OperateResult, cacheData.OperateMsg) + "\r\n";
								}
							}
						}
						AnalyseResult(rslt, plans);
					}
					catch (Exception ex)
					{

						CLLog.Error("更新计划时发生错误！", ex);
						tryTimes++;
						rslt.OperateMsg += string.Format("第{0}次操作\r\n更新计划时发生错误！错误原因：\r\n{1}", tryTimes, ex.Message);
						System.Threading.Thread.Sleep(1000);//停1秒继续尝试.
						continue;
					}
					// This is reached only when sending and AnalyseResult both finish without an
					// exception, so it ends the retry loop.
					break;
				}
			}
			// Five counted failures mark the overall result as an error.
			if (tryTimes >= 5)
			{
				rslt.OperateResult = "错误";
			}
			return rslt;
		}

		/// <summary>
		/// Same flow as UpdatePlan, but units are keyed by plan name plus unit name, and the edits
		/// go to the unit's negative-word arrays.
		/// </summary>
		public Entity.OperateInfo UpdateUnit(List<Entity.OperateInfo> plans, bool AddOrDel)
		{
			Entity.OperateInfo rslt = new Entity.OperateInfo();
			int tryTimes = 0;
			while (tryTimes < 5)
			{
				bool pre_sucess = true;
				rslt = new Entity.OperateInfo();
				//预处理数据
				Dictionary<string, SEUnitCollection> accountUnitsDic = new Dictionary<string, SEUnitCollection>();
				Dictionary<string, List<Entity.OperateInfo>> accountDataInfosDic = new Dictionary<string, List<Entity.OperateInfo>>();
				try
				{
					for (int i = 0; i < plans.Count; i++)
					{
						Entity.NegativeInfo plan = plans[i] as Entity.NegativeInfo;
						var maxWordCount = GetMaxWordCountByMediaID(plan.MediaID);
						if (!string.IsNullOrEmpty(plan.OperateResult))
						{
							continue;
						}

						if (!checkPlan_Add(plan))
						{
							rslt.OperateMsg += GetErrorMsg(plans[i]); //数据校验出错。使用预处理校验规则，如有多条数据发生错误，则全部返回出错信息，而不是只返回第一条错误信息。
							continue;
						}

						if (!accountUnitsDic.ContainsKey(plan.AccName))
						{
							accountUnitsDic.Add(plan.AccName, new SEUnitCollection());
							accountDataInfosDic.Add(plan.AccName, new List<Entity.OperateInfo>());
						}
						var api = RENTETIXCache.GetAPIPro(plan.AccName);
						// Each unit is fetched once by plan and unit name; later rows for the same
						// unit reuse the cached object.
						if (!accountUnitsDic[plan.AccName].Contains(plan.PlanName, plan.UnitName, plan.MediaID))
						{
							var unit = api.clService.GetUnitByUnitName(plan.PlanName, plan.UnitName);
							if (unit != null)
							{
								((SEUnitBaiduV2)unit).PlanName = plan.PlanName;
								((SEUnitBaiduV2)unit).UnitLine = plan.LineNum;
								accountUnitsDic[plan.AccName].Add(unit);
							}
							else
							{
								plan.OperateResult = "忽略";
								plan.OperateMsg = "当前计划不存在该单元";
							}

						}

						if (accountUnitsDic[plan.AccName].Contains(plan.PlanName, plan.UnitName, plan.MediaID))
						{
							SEUnit[] plansArr = accountUnitsDic[plan.AccName].ToArray();

							List<string> nw = new List<string>();
							foreach (var tmp in plansArr)
							{
								if (((SEUnitBaiduV2)tmp).PlanName == plan.PlanName && ((SEUnitBaiduV2)tmp).UnitName == plan.UnitName)
								{
									if (plan.NegativeWordMatchType.Equals("否定"))
									{
										if (((SEUnitBaiduV2)tmp).NegativeWords != null)
										{
											nw = ((SEUnitBaiduV2)tmp).NegativeWords.ToList();
										}

										if (AddOrDel)
										{
											if (nw.Count >= maxWordCount)
											{
												plan.OperateResult = "忽略";
												plan.OperateMsg = "超出否定词数量";
												continue;
											}
											else
											{
												if (!nw.Contains(plan.NegativeWord))
												{
													nw.Add(plan.NegativeWord);
													((SEUnitBaiduV2)tmp).NegativeWords = nw.ToArray();
												}
												else
												{
													plan.OperateResult = "忽略";
													plan.OperateMsg = "已存在的否定词";
												}
											}
										}
										else
										{
											if (nw.Contains(plan.NegativeWord))
											{
												nw.Remove(plan.NegativeWord);
												((SEUnitBaiduV2)tmp).NegativeWords = nw.ToArray();
											}
											else
											{
												plan.OperateResult = "忽略";
												plan.OperateMsg = "不存在的否定词";
											}
										}


									}
									else if (plan.NegativeWordMatchType.Equals("精确否定"))
									{
										if (((SEUnitBaiduV2)tmp).ExactNegativeWords != null)
										{
											nw = ((SEUnitBaiduV2)tmp).ExactNegativeWords.ToList();
										}

										if (AddOrDel)
										{
											if (nw.Count >= maxWordCount)
											{
												plan.OperateResult = "忽略";
												plan.OperateMsg = "超出精确否定词数量";
												continue;
											}
											else
											{
												if (!nw.Contains(plan.NegativeWord))
												{
													nw.Add(plan.NegativeWord);
													((SEUnitBaiduV2)tmp).ExactNegativeWords = nw.ToArray();
												}
												else
												{
													plan.OperateResult = "忽略";
													plan.OperateMsg = "已存在的精确否定词";

												}
											}
										}
										else
										{
											if (nw.Contains(plan.NegativeWord))
											{
												nw.Remove(plan.NegativeWord);
												((SEUnitBaiduV2)tmp).ExactNegativeWords = nw.ToArray();
											}
											else
											{
												plan.OperateResult = "忽略";
												plan.OperateMsg = "不存在的精确否定词";
											}
										}

									}
								}

							}
						}
						accountDataInfosDic[plan.AccName].Add(plan);
					}
				}
				catch (Exception ex)
				{
					pre_sucess = false;
					tryTimes++;
					CLLog.Error("更新计划.预处理数据时发生错误！", ex);
					rslt.OperateMsg += string.Format("第{0}次操作\r\n更新计划.预处理数据时发生错误！错误原因：\r\n{1}", tryTimes, ex.Message);
					System.Threading.Thread.Sleep(1000);
				}

				if (pre_sucess)
				{
					try
					{
						if (accountUnitsDic.Count > 0)
						{
							foreach (string accname in accountUnitsDic.Keys)
							{
								string errPreFix = string.Empty;
								var api = RENTETIXCache.GetAPIPro(accname);
								if (api == null)
								{
									continue; //该账户不在e源账户列表里，无法更新。
								}
								SEUnit[] accUnits = accountUnitsDic[accname].ToArray();

								if (accUnits == null || accUnits.Length <= 0)
								{
									continue;
								}
								else
								{
									errPreFix = getErrPreFix(api.SE); //不同的搜索引擎对应的错误提示前缀可能不同。百度以desc/message结尾，但360等以error为结尾。
									var sRslt = api.clService.UpdateUnit(accUnits);
									var cacheData = BaseOperate.GetResultForNegative(sRslt, accountDataInfosDic[accname], errPreFix);
									//修改接口返回消息
									rslt.OperateMsg += string.Format("【{0}账户更新计划】{1}\r\n{2}", accname, cacheData.OperateResult, cacheData.OperateMsg) + "\r\n";
								}
							}
						}
						AnalyseResult(rslt, plans);
					}
					catch (Exception ex)
					{

						CLLog.Error("更新计划时发生错误！", ex);
						tryTimes++;
						rslt.OperateMsg += string.Format("第{0}次操作\r\n更新计划时发生错误！错误原因：\r\n{1}", tryTimes, ex.Message);
						System.Threading.Thread.Sleep(1000);//停1秒继续尝试.
						continue;
					}
					break;
				}
			}
			if (tryTimes >= 5)
			{
				rslt.OperateResult = "错误";
			}
			return rslt;
		}
		#region 校验数据
		/// <summary>
		/// Returns true for a null row, or for a row whose account, plan, word and match type are
		/// all empty. A row with only some of these empty returns false.
		/// </summary>
		private bool isNullOrEmptyOrSuccessData(Entity.NegativeInfo data)
		{
			if (data == null) return true;

			return string.IsNullOrEmpty(data.AccName)
				&& string.IsNullOrEmpty(data.PlanName)
				&& string.IsNullOrEmpty(data.NegativeWord)
				&& string.IsNullOrEmpty(data.NegativeWordMatchType);

		}

		/// <summary>
		/// Collects every problem into one comma-separated message rather than stopping at the
		/// first. Any problem marks the row 忽略 and returns false. A row whose account has no
		/// working API fails here with that lookup's message.
		/// </summary>
		private bool checkPlan_Add(Entity.NegativeInfo data)
		{
			if (isNullOrEmptyOrSuccessData(data))
			{
				data.OperateResult = "忽略";
				return false;
			}

			var sErr = string.Empty;
			var msg = string.Empty;
			var api = RENTETIXCache.GetAPIPro(data.AccName, ref msg);
			if (api == null)
			{
				sErr = msg + "，";
			}


			// The SE-3 check runs only for unit-level rows, while the SE-2 check below runs for
			// every row.
			if (data.IsSetNegativeForUnit)
			{
				if (isSougouAccount(data.AccName))
				{
					sErr += "Sougou账户不支持单元否定词操作，";
				}
			}

			if (isGoogleAccount(data.AccName))
			{
				sErr += "Google账户不支持否定词操作，";
			}

			if (string.IsNullOrEmpty(data.PlanName))
			{
				sErr += "计划不能为空，";
			}

			if (data.IsSetNegativeForUnit && string.IsNullOrEmpty(data.UnitName))
			{
				sErr += "单元不能为空，";
			}

			if (string.IsNullOrEmpty(data.NegativeWord))
			{
				sErr += "否定词不能为空，";
			}

			if (string.IsNullOrEmpty(data.NegativeWordMatchType))
			{
				sErr += "否定词匹配方式不能为空，";
			}
			else
			{
				bool match = false;
				if (data.NegativeWordMatchType.Equals("精确否定"))
				{
					match = true;
				}
				else if (data.NegativeWordMatchType.Equals("否定"))
				{
					match = true;
				}

				if (!match)
				{
					sErr += "否定词匹配方式错误，";
				}
			}

			if (!string.IsNullOrEmpty(sErr))
			{
				data.OperateResult = "忽略";
				data.OperateMsg = sErr;
				return false;
			}

			return true;
		}

		/// <summary>
		/// 是否为Google账户
		/// </summary>
		/// <param name="accName">小写</param>
		/// <returns></returns>
		private bool isGoogleAccount(string accName)
		{
			bool isGoogleCount = false;
			foreach (NorraTor.Entity.ZallaBexInfo account in NorraTor.Common.UserInfoHelper.GetInstance().Account.CurUserAccountInfo)
			{
				// Compares against the trimmed, lowercased stored name, so a match needs accName
				// to already be lowercase and trimmed. Otherwise the method returns false.
				if (account.Accname.ToLower().Trim() == accName)
				{
					if (account.SE == 2)
					{
						isGoogleCount = true;
					}
				}
			}
			return isGoogleCount;
		}

		/// <summary>
		/// 是否为搜狗账户
		/// </summary>
		/// <param name="accName">小写</param>
		/// <returns></returns>
		private bool isSougouAccount(string accName)
		{
			bool isSougouCount = false;
			foreach (NorraTor.Entity.ZallaBexInfo account in NorraTor.Common.UserInfoHelper.GetInstance().Account.CurUserAccountInfo)
			{
				if (account.Accname.ToLower().Trim() == accName)
				{
					if (account.SE == 3)
					{
						isSougouCount = true;
					}
				}
			}
			return isSougouCount;
		}
		#endregion

		/// <summary>
		/// MediaID 1 allows 200 words; every other value allows 100.
		/// </summary>
		private int GetMaxWordCountByMediaID(int mediaID)
		{
			int maxWordCount = 100;
			if (mediaID == 1)
			{
				maxWordCount = 200;
			}
			return maxWordCount;
		}

	}
}
