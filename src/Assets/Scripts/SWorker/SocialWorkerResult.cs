namespace SWorker {
	/// <summary>
	/// SWORKERの処理結果.
	/// </summary>
	public enum SocialWorkerResult {
		/// <summary>
		/// Success.
		/// </summary>
		Success,
		/// <summary>
		/// Not available
		/// </summary>
		NotAvailable,
		/// <summary>
		/// Error(not success, not avaiable) . 
		/// </summary>
		Error
	}
}
