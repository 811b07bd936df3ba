namespace SelteMex
{

	/// <summary>
	/// Implemented by whatever grants the reward once an incentivized video is watched.
	/// </summary>
	internal interface IuserInIcentivizedCallback
	{

		/// <summary>
		/// Callback for provide tokens to users.
		/// </summary>
		void incentivizeUsers();

	}

}
