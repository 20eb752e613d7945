/*
 * Holds one field captain's chip position, owner, IDs and type; the full constructor also looks up
 * base data by capID.
 */
namespace FieldCapData
{
	public class FieldMapCaptainData
	{
		public string userName;
		public int chipX;
		public int chipY;
		public int userID;
		public int capID;
		public long uniqId;
		public CaptainType capType;
		public SSvCaptainBaseData capBaseData;

		public FieldMapCaptainData()
		{
		}

		public FieldMapCaptainData(int chipX, int chipY, int userID, int capID, CaptainType capType, long uniqId, string userName)
		{
			this.userName = userName;
			this.uniqId = uniqId;
			this.chipX = chipX;
			this.chipY = chipY;
			this.userID = userID;
			this.capID = capID;
			this.capType = capType;
			// FieldMapCaptain.Init treats a null capBaseData as zero move, search and attack
			// range.
			capBaseData = DataContext.GetCaptainBaseData(capID, false);
		}
	}
}
