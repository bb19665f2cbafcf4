// 共通処理
public static class Common {
	// 半角英数字記号を全角に変換する
	public static string ConvertToFullWidth(string str) {
		char[] chars = str.ToCharArray();
		for (int i = 0; i < chars.Length; i++) {
			// Covers '!' (0x21) through '~' (0x7E). Adding 0xFEE0 maps 'A' (0x41) to U+FF21. A
			// space lies outside the range and stays half-width.
			if ('!' <= chars[i] && chars[i] <= '~') {
				chars[i] = (char)(chars[i] + 0xFEE0);
			}
		}
		return new string(chars);
	}
}
