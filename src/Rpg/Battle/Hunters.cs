namespace Rpg.Battle
{
	/// <summary>
	/// ハンターのステート名とアクティビティ名 (Hunter.SetState / SetActivity call the method of that name).
	/// </summary>
	public static class Hunters
	{
		/// <summary>
		/// ステート名
		/// </summary>
		public static class State
		{
			public const string OnIdle = "OnIdle";
			public const string OnAttack = "OnAttack";
			public const string OnPowerAttack = "OnPowerAttack";
			public const string OnSequence = "OnSequence";
			public const string OnSkillSelect = "OnSkillSelect";
			public const string OnDead = "OnDead";
		}

		/// <summary>
		/// アクティビティ名
		/// </summary>
		public static class Activity
		{
			public const string ControlAction = "ControlAction";
		}
	}
}
