/*
 * Stops every unit, then on its first update forces the given number of enemies to generate and
 * finishes; a count of 2 gives two forced generations in one frame. Exit stops enemies of every
 * status, not only alive, active ones.
 */
using UnityEngine;

namespace Battle.Tutorial.Internal
{
    public class BTSEnemyAppearWait : BTSBase
    {
        private int generateCount = 1;

        public BTSEnemyAppearWait(int generateEnemyCount = 1)
        {
            isPlayable = false;

            generateCount = generateEnemyCount;
        }

        override public void Prepare()
        {
            CharaManager.AllChara().ReadonlyForEach((CharaBehavior chara) => { chara._animInfo.ChangeStopState(true); });
        }

        override public bool Update()
        {
            for (int i = 0; i < generateCount; i++)
            {
                Manager.enemy.GenerateNextEnemyForced();
            }

            return true;
        }

        override public void Exit()
        {
            CharaManager.Search(TagChara.Enemy, TagMove.All, TagStatus.All).ReadonlyForEach((CharaBehavior chara) =>
            {
                chara._animInfo.ChangeStopState(true); 
            });
        }
    }
}
