using UnityEngine;
using MoreMountains.Tools;
#pragma warning disable 3021 // Disables unnecessary CLSCompliant attribute warning

namespace  MoreMountains.CorgiEngine
{
	/// <summary>
	/// Add this class to a trigger to be warped to a certain level entry point in the target level when using it
	/// </summary>
	public class GoToLevelEntryPoint : FinishLevel
	{
		/// <summary>
		/// Entry point index and facing direction are read by the GameManager when the next level
		/// is loaded.
		/// </summary>
		[Header("Points of Entry")]
		/// the index of the entry point in the target level
		[Space(10)]
		public int PointOfEntryIndex;
		/// the direction the character will be facing upon arriving at that entry point
		public Character.FacingDirections FacingDirection;

		/// <summary>
		/// Overrides the GoToNextLevel Method to store entry point info before it 
		/// </summary>
		public override void GoToNextLevel()
		{
			// Stores the entry point before the base method runs, because in speedrun mode the
			// base method loads the next level straight away.
			PersistentSingleton<GameManager>.Instance.StorePointsOfEntry (LevelName,PointOfEntryIndex,FacingDirection);
			base.GoToNextLevel();
		}
	}
}
