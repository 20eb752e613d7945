/*
 * Guides one player unit to a target. Prepare finds the unit, releases it, allows touch only on it
 * and the target grid cell, and draws a cursor from the unit to the target. Each Update hides the
 * cursor once the unit starts moving and redraws it when the unit stops. The step ends when the
 * unit waits on the target cell or, for a Battleship target, when it becomes inactive. Exit
 * removes the cursor, the dock message and the grid highlight.
 */
using UnityEngine;
using Battle.Tutorial.UI;

namespace Battle.Tutorial.Internal
{
	public class BTSCharaMove : BTSBase
	{
		private int charaIndex;
		private int targetX;
		private int targetZ;
		
		private CharaBehavior moveChara;
		/// <summary>
		/// Set when the unit leaves Wait and cleared by UpdateUIObjects, so the cursor is hidden
		/// during a move and redrawn once per stop rather than every frame.
		/// </summary>
		private bool charaPositionChanged;
		private MoveTargetType targetType;

		public BTSCharaMove(int moveCharaIndex, int targetGridX, int targetGridZ , MoveTargetType moveTargetType = MoveTargetType.Grid)
		{
			charaIndex = moveCharaIndex;
			targetX = targetGridX;
			targetZ = targetGridZ;
			targetType = moveTargetType;
		}

		override public void Prepare()
		{
			CharaManager.Search(SearchTag.PlayerCharaAliveActive)
				.ReadonlyForEach((CharaBehavior chara) => {
					if(chara._charaParamInfo.index == charaIndex)
					{
						moveChara = chara;
						chara._animInfo.ChangeStopState(false);
					}
				});

			BTCollider.AllChara(false);
			BTCollider.Ground(false);
			BTCollider.Player(charaIndex, true);
			BTCollider.GridOn(targetX, targetZ);

			if (targetType == MoveTargetType.Battleship)
			{
				panelTutorial.DispDockMessage(true);
			}

			UpdateUIObjects();
		}

		override public bool Update()
		{
			// Runs every frame, so every unit other than moveChara stays stopped even if something
			// else releases it.
			CharaManager.AllChara().ReadonlyForEach((CharaBehavior chara) => {
				chara._animInfo.ChangeStopState(chara != moveChara);
			});

			if(moveChara._animInfo.state == eCharaState.Wait)
			{
				if(charaPositionChanged)
				{
					UpdateUIObjects();
				}
			}
			else
			{
				if(!charaPositionChanged)
				{
					charaPositionChanged = true;
					panelTutorial.HideCharaMove();
				}
			}

			switch (targetType)
			{
			case MoveTargetType.Grid:
				return IsCharaOnTargetGrid();
			case MoveTargetType.Battleship:
				return IsCharaOnTargetBattleShip();
			}

			return false;
		}

		override public void Exit()
		{
			panelTutorial.HideCharaMove();
			panelTutorial.DispDockMessage(false);
			BTCollider.AllChara(false);
			BTCollider.GridOff();
		}

		private void UpdateUIObjects()
		{
			Vector3 charaPosition2D = Manager.camera.GetPositionWorldToGui(moveChara._transform.position);
			Vector3 tragetPosition2D = Manager.camera.GetPositionWorldToGui(GroundManager.GetPos(targetX,targetZ,false));
			charaPosition2D.z = 0.0f;
			tragetPosition2D.z = 0.0f;

			panelTutorial.ShowCharaMove(charaPosition2D, tragetPosition2D);

			charaPositionChanged = false;
		}

		private bool IsCharaOnTargetGrid()
		{
			if(moveChara._animInfo.state == eCharaState.Wait)
			{
				int currentGridX = GroundManager.GetGroundX(moveChara._transform.position);
				int currentGridZ = GroundManager.GetGroundZ(moveChara._transform.position.z);

				if(targetX == currentGridX && targetZ == currentGridZ)
				{
					return true;
				}
			}

			return false;
		}

		private bool IsCharaOnTargetBattleShip()
		{
			// A unit docked in the ship is inactive there, so inactivity marks arrival at a
			// Battleship target.
			if(!moveChara._charaParamInfo.isActive)
			{
				return true;
			}

			return false;
		}
	}
}
