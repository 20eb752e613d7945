/*
 * Provides static range and duplicate-ID checks for battle data, plus the static log sink they
 * report failures to. Each check turns an optional prefix into an error text and passes it to
 * BattleDataLog.LogError. BattleDataLog keeps one shared file name: Start sets it, End clears it,
 * and every logging method funnels into logRecord, which returns at once while no name is set.
 */
#define			BATTLE_DETAIL_ASSERT

using System;
using UnityEngine;
using AppDebug;

namespace BattleData{
	public static class BattleDataCheck{
		// パラメータチェック
		// 範囲内に存在するかチェック
		// param	int	int型
		// return	bool	パラメータが範囲内の場合はtrue
		public static bool ParamRangeCheck(int param,int min,int max,string errorPrefix=""){
			// An empty prefix becomes "Error!", but a null prefix is kept and formats as empty
			// text. Both bounds are inclusive: param 7 with min 0 and max 6 logs "Error!:param 7
			// range over. range is 0-6." and returns false, while 6 returns true.
			string errorMsg = errorPrefix;
			if (errorMsg==string.Empty){
				errorMsg = "Error!";
			}
			if(param < min || param > max){
				string logMsg = string.Format("{0}:param {1} range over. range is {2}-{3}.",errorMsg,param,min,max);
				BattleDataLog.LogError(logMsg,AppDebug.ColorType.Assertion);
				return false;
			}
			return true;
		}
		// パラメータチェック
		// 範囲内に存在するかチェック
		// param	float	float型
		// return	bool	パラメータが範囲内の場合はtrue
		public static bool ParamRangeCheck(float param,float min,float max,string errorPrefix=""){
			string errorMsg = errorPrefix;
			if (errorMsg==string.Empty){
				errorMsg = "Error!";
			}
			// Same inclusive test as the int overload; a NaN param fails both comparisons and so
			// returns true.
			if(param < min || param > max){
				string logMsg = string.Format("{0}:param {1} range over. range is {2}-{3}.",errorMsg,param,min,max);
				BattleDataLog.LogError(logMsg,AppDebug.ColorType.Assertion);
				return false;
			}
			return true;
		}
		// 指定リストに同じIDが存在しないかチェック
		// idList	int[]	ID格納配列
		// return	bool	配列内に同じIDが含まれていない場合はtrue
		public static bool SameIDCheck(int [] idList,string errorPrefix=""){
			string errorMsg = errorPrefix;
			if (errorMsg==string.Empty){
				errorMsg = "Error!";
			}
			// Each pair is compared once and the check stops at the first match, reporting the
			// 1-based position of the earlier entry: {3, 0, 5, 3} logs "id 3, No 1." and returns
			// false. An empty array returns true, {0, 0} also returns true, and a null array
			// throws on Length.
			for(int i=0 ; i<(idList.Length-1) ; i++){
				if(idList[i]<=0){continue;}	// IDが不正値のものはチェックしない
				for(int j=i+1 ; j<idList.Length ; j++){
					if(idList[i] == idList[j]){
						string logMsg = string.Format("{0}:ID Same Error! id {1}, No {2}.",errorMsg,idList[i],i+1);
						BattleDataLog.LogError(logMsg,AppDebug.ColorType.Assertion);
						return false;
					}
				}
			}
			return true;
		}
	}

	public static class BattleDataLog{
		const string logPath = "BattleDataLog";
		static string filename = string.Empty;
		public static void Start(string filePostfix){
			// The name is an 18-digit local timestamp, an underscore, the postfix and ".txt";
			// calling Start again replaces it.
			filename = string.Format("{0}_{1}.txt", DateTime.Now.ToString("yyyyMMddHHmmssffff"), filePostfix);
		}
		public static void End(){
			filename = string.Empty;
		}
		
		public static void Assert(bool f){
			logRecord("Assert");
		}
		public static void Assert(bool f,string str){
			logRecord("Assert:"+str);
		}
		public static void Assert(bool f,UnityEngine.Object obj){
			logRecord("Assert");
		}
		public static void Assert(bool f,string str,UnityEngine.Object obj){
			logRecord("Assert:"+str);
		}
		public static void Warning(string str){
			logRecord(str);
		}
		public static void Log(string str,AppDebug.ColorType color=AppDebug.ColorType.Assertion){
			logRecord(str);
		}
		public static void LogError(string str,AppDebug.ColorType color=AppDebug.ColorType.Assertion){
			logRecord(str);
		}
		public static void Break(){
			logRecord("Break");
		}
		public static void Break(string str){
			logRecord("Break:"+str);
		}
		
		
		private static void logRecord(string str){
			if(filename == string.Empty){
				return;
			}
		}
	}
}
