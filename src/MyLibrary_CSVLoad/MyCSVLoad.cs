/*
 * Turns CSV text into a string grid. The text is split into lines, SplitCsvLine cuts each line
 * into fields with a regex, and SplitCsvGrid sizes the grid by the widest line and then fills it
 * row by row. Static helpers search a grid by row or column, split text on a separator and turn a
 * marker character into newlines.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Linq;

namespace MyLibrary_CSVLoad{
    /// <summary>
    /// CSVデータロード
    /// </summary>
    public class MyCSVLoad : MonoBehaviour {
        /// <summary>
        /// CSVファイルを読み込む
        /// </summary>
        /// <param name="CsvText">読み込むCsvファイルパス</param>
        /// <param name="DebugFlg">デバッグ表示フラグ</param>
        public static string[,] CSVLoad(TextAsset CsvText, bool DebugFlg = false){
            // CSVファイルのパスから、CSVファイルを１行ずつ文字列で取り出す
            // DebugFlg is not read.
            return SplitCsvGrid(CsvText.text);
        }

        private static string[,] SplitCsvGrid(string csvText){
            // Splits on the newline character only. A carriage return left at the end of a line is
            // kept out of unquoted fields by the regex character classes.
            string[] lines = csvText.Split("\n"[0]);

            // 一行ずつカンマ区切りで配列にし、densityに格納している。
            int tableSize = 0;
            for (int i = 0; i < lines.Length; i++){
                string[] row = SplitCsvLine(lines[i]);
                // The widest line sets the column count.
                tableSize = Mathf.Max(tableSize, row.Length);
            }

            // Gives one extra row of nulls; the empty line after a final newline adds another.
            string[,] table = new string[lines.Length +1, tableSize];
            for (int i = 0; i < lines.Length; i++){
                string[] row = SplitCsvLine(lines[i]);
                // Rows shorter than the widest line keep null in their remaining cells. Each
                // stored cell has doubled quotes collapsed, so x""y becomes x"y.
                for (int j = 0; j < row.Length; j++){
                    table[i, j] = row[j];

                    // C#のstringにある二重引用符をエスケープする処理
                    table[i, j] = table[i, j].Replace("\"\"", "\"");
                }
            }
            return table;
        }

        private static string[] SplitCsvLine(string line){
            // Each match is one field: an empty field where the next character is a comma or line
            // break, a quoted field whose content may hold commas and doubled quotes, or an
            // unquoted run. The trailing comma is consumed with it. For example, a,"b,c",,d gives
            // a, b,c, an empty field and d. Under ExplicitCapture the named group x is group 1.
            return (from Match m in Regex.Matches(line,"(((?<x>(?=[,\r\n]+))|\"(?<x>([^\"]|\"\")+)\"|(?<x>[^,\r\n]+)),?)",RegexOptions.ExplicitCapture)
                    select m.Groups[1].Value).ToArray();
        }

        /// <summary>
        /// スーパーコメント置き換え処理
        /// </summary>
        /// <param name="stText">元の文</param>
        /// <param name="TargetText">置換対象文字群(１文字分処理)</param>
        /// <returns></returns>
        public static string _TextReplacement(string stText, char TargetText = '@') {
            //返却値初期化
            string sReturn = string.Empty;

            //元文がなければ返却値はなし
            if (string.Empty != stText) {
                //置換実行
                sReturn = stText.Replace(TargetText, '\n');
            }
            return sReturn;
        }

        /// <summary>
        /// テキストを特定の文字で分割し配列として返す
        /// 
        /// ※TargetTextの型は、csvに記す文字列（文字列/文字）と同じにしてください
        /// </summary>
        /// <param name="stText"></param>
        /// <param name="TargetText"></param>
        /// <returns></returns>
        public static string[] _TextSplit(string stText, char TargetText = '#'){
            string[] sReturn = new string[0];
            // Empty text, or text without the separator, comes back as a one-element array holding
            // the text itself. For example, a#b gives a and b.
            if (string.Empty != stText && (-1 != stText.IndexOf(TargetText))) {
                sReturn = stText.Split(TargetText);
            }else{
                sReturn = new string[] { stText };
            }

            return sReturn;
        }

        /// <summary>
        /// string型の二次元配列内の指定している列番号を検索し、検索値のindexを返すメソッドになります
        /// </summary>
        /// <param name="m_TargetText">対象の二次元配列</param>
        /// <param name="m_SearchRetuIndex">対象の列番号</param>
        /// <param name="m_SearchText">検索値</param>
        public static int _SearchGyou_ReturnIndex(string[,] m_TargetText, int m_SearchRetuIndex, string m_SearchText) {
            //発見したら行数（配列のYの目盛）
            int GyouSetRetu = -1;

            //対象の二次元配列の列目を検索し該当した検索値の行数を返す
            for (int i = 0; i < m_TargetText.GetLength(0); i++) {
                // Returns the first matching row, or -1 if none matches. The extra null row added
                // by SplitCsvGrid never matches a non-null search text.
                if (m_SearchText == m_TargetText[i, m_SearchRetuIndex]) {
                    GyouSetRetu = i;
                    break;
                }
            }

            return GyouSetRetu;
        }

        /// <summary>
        /// string型の二次元配列内の指定している行番号を検索し、検索値のindexを返すメソッドになります
        /// </summary>
        /// <param name="m_TargetText">対象の二次元配列</param>
        /// <param name="m_SearchGyouIndex">対象の行番号</param>
        /// <param name="m_SearchText">検索値</param>
        public static int _SearchRetu_ReturnIndex(string[,] m_TargetText, int m_SearchGyouIndex, string m_SearchText) {
            //発見したら列数（配列のXの目盛）
            int RetuSetRetu = -1;

            //対象の二次元配列の行目を検索し該当した検索値の列数を返す
            for (int i = 0; i < m_TargetText.GetLength(1); i++) {
                // Runs the same search across one row's columns and returns the first match or -1.
                if (m_SearchText == m_TargetText[m_SearchGyouIndex, i]) {
                    RetuSetRetu = i;
                    break;
                }
            }

            return RetuSetRetu;
        }
    }
}
