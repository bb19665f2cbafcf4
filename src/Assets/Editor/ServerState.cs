/// <summary>
/// The values are given explicitly, so reordering the members keeps each number the same.
/// </summary>
public enum ServerState {
	/// <summary>
	/// 処理開始
	/// </summary>
	Start = 0,
	/// <summary>
	/// 処理成功
	/// </summary>
	Success = 1,
	/// <summary>
	/// 処理エラー
	/// </summary>
	Error = 2,
}
