/*
 * Maps two multiplayer server records onto FieldMapCaptainData for the field map. Another player's
 * captain becomes an ALLY entry, and a multiplayer enemy becomes an ENEMY entry. Both methods are
 * extensions, so a record converts with record.ConvertCaptainData().
 */
using UnityEngine;


namespace FieldCapData
{
    public static class ConvertMultiCapData {
        public static FieldMapCaptainData ConvertCaptainData(this SSvMultiOtherField otherField) {
            // The player's uid fills both userID and uniqId, and capBaseData is looked up by the
            // captain id with false as the second argument.
            var data = new FieldMapCaptainData() {
                chipX = otherField.x,
                chipY = otherField.y,
                capID = otherField.cap,

                userID = otherField.uid,
                capType = FieldCapData.CaptainType.ALLY,
                uniqId = otherField.uid,
                userName = otherField.uname, 
                capBaseData = DataContext.GetCaptainBaseData(otherField.cap, false)
            };

            return data;
        }

        public static FieldMapCaptainData ConvertCaptainData(this SSvMultiEnemy enemy) {

            // The display name comes from a localization key built from the image number, e.g. img
            // 3 gives "MULTI_ENEMY_NAME_3".
            string Name = Localization.Get("MULTI_ENEMY_NAME_" + enemy.img);

            // Enemies carry userID -1 and no capBaseData; uniqId takes the enemy's id, while capID
            // holds the image number.
            var data = new FieldMapCaptainData() {
                chipX = enemy.x,
                chipY = enemy.y,
                capID = enemy.img,
                userID = -1,
                capType = FieldCapData.CaptainType.ENEMY,
                uniqId = enemy.id,
                userName = Name,          
                capBaseData = null
            };

            return data;
        }
    }
}
