/*
 * AI action that sets its priority, repeat type, precondition and effect in OnStart before
 * base.OnStart runs, then picks a patrol point; it can activate only while the brain's vitals
 * report hunger.
 */
using System;
using UnityEngine;

namespace UltimateSurvival.AI.Actions
{
	public class FindFood : PointBased
	{
		public override void OnStart ( AIBrain brain )
		{
			m_Priority = 8;

			m_IsInterruptable = true;
			m_RepeatType = ET.ActionRepeatType.Single;

			Preconditions.Add ( "Is Hungry", true );
			Effects.Add ( "Next To Food", true );

			base.OnStart ( brain );

			ChangePatrolPoint ();
		}

		public override bool CanActivate (AIBrain brain)
		{
			return base.CanActivate( brain ) && brain.Settings.Vitals.IsHungry;
		}
	}
}
