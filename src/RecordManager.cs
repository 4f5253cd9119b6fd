/*
 * Keeps a ten-entry high-score table for the current game mode in a JSON file named after
 * CurrentSetting.currentGameMode in the persistent data folder. A single shared instance is
 * reached through recordManagerInstance. initialize must run before InsertNewRecord, because it
 * sets the file path and loads or creates the table. Loading clears every isNewRecord flag and
 * sorts the entries by point, highest first. InsertNewRecord merges one new result into that
 * order, drops the lowest entry and writes the file again.
 */
using UnityEngine;
using System.IO;

// ローカルファイル管理クラス
public class RecordManager {
    /// <summary>
    /// Static and set only by initialize; until then it is null.
    /// </summary>
    private static string filePath;
    public DataRecordSet dataRecordSet;
    /// <summary>
    /// Created once when the class is first used; the private constructor blocks other instances.
    /// </summary>
    private static RecordManager recordManager = new RecordManager();
    public static RecordManager recordManagerInstance {
        get{ return recordManager; }
    }
    public static string FilePath {
        get{ return filePath; }
    }

    private RecordManager() {
    }

    /// <summary>
    /// Calling it again rebuilds the path from the current game mode, so each mode gets its own
    /// file.
    /// </summary>
    public void initialize(){
        filePath = Application.persistentDataPath + "/";
        Debug.Log("filePath: " + filePath);
        filePath = filePath + CurrentSetting.currentGameMode + ".json";
        Debug.Log("filePath2: " + filePath);
        dataRecordSet = LoadFromJson(filePath);//jsonデータの読み取り
        // A missing file gives null and triggers the default table, which is also saved at once.
        if(dataRecordSet == null){
            MakeDefaultRecord();
            SortByDescendingOrder();
        }else{
            // Flags from an earlier session are cleared so only records inserted from now on can
            // be marked new.
            foreach(DataRecord dataRecord in dataRecordSet.dataRecord){
                dataRecord.SetIsNewRecord(false);
            }
            SortByDescendingOrder();
        }
    }

    /// <summary>
    /// Copies the ten entries plus the new one into an eleven-slot array and sorts it by point,
    /// highest first. It then keeps the first ten, so the lowest of the eleven is dropped. For
    /// example, a 55-point result against a table whose lowest entry is 10 pushes that 10 out.
    /// </summary>
    public void InsertNewRecord(DataRecord currentRecord){
        DataRecord[] compareData = new DataRecord[dataRecordSet.dataRecord.Length + 1];
        DataRecord tempData = new DataRecord();
        for(int i = 0; i < dataRecordSet.dataRecord.Length; i++){
            compareData[i] = dataRecordSet.dataRecord[i];
        }
        compareData[dataRecordSet.dataRecord.Length] = currentRecord;

        //前から順に入っていくので、降順ソート
        for (int i = 0 ; i < compareData.Length - 1; i++){
            for(int j = i + 1 ; j < compareData.Length; j++){
                if (compareData[i].point < compareData[j].point){
                    tempData = compareData[i];
                    compareData[i] = compareData[j];
                    compareData[j] = tempData;
                }
            }
        }
        // Copies back only as many entries as the table holds, which discards the last (lowest)
        // slot.
        for(int i = 0; i < dataRecordSet.dataRecord.Length; i++){
            dataRecordSet.dataRecord[i] = compareData[i];
        }
        SaveToJson(filePath, dataRecordSet);
    }

    // 降順ソート
    private void SortByDescendingOrder(){
        DataRecord tempData = new DataRecord();
        // A pairwise exchange sort: each position i ends up holding the highest remaining point.
        for (int i = 0 ; i < dataRecordSet.dataRecord.Length - 1; i++){
            for(int j = i + 1 ; j < dataRecordSet.dataRecord.Length; j++){
                if (dataRecordSet.dataRecord[i].point < dataRecordSet.dataRecord[j].point){
                    tempData = dataRecordSet.dataRecord[i];
                    dataRecordSet.dataRecord[i] = dataRecordSet.dataRecord[j];
                    dataRecordSet.dataRecord[j] = tempData;
                }
            }
        }
    }

    ///デフォルトスコアを作成
    private void MakeDefaultRecord(){
        // With cardnumber 24, cardnumber / 24 is 1, so the multipliers below reduce to plain i
        // terms.
        int cardnumber = 24;
        dataRecordSet = new DataRecordSet();
        for(int i = 0; i < dataRecordSet.dataRecord.Length; i++) {
            // Entry i gets point 10(i+1), maxCombo i+1, time 180 - 12i and times 24 - 2i. For
            // example, i = 0 gives 10, 1, 180, 24 and i = 9 gives 100, 10, 72, 6. The later sort
            // puts i = 9 first.
            dataRecordSet.dataRecord[i] = new DataRecord((10 * (i + 1) * (cardnumber / 24)), ((i + 1) * (cardnumber / 24)), (180 - i * 12 * 24 / cardnumber), (cardnumber - i * (cardnumber / 24) * 2), "18/01/01 00:00:00", false);
        }
        SaveToJson(filePath, dataRecordSet);
    }

    // Jsonに書き出し
    private void SaveToJson(string filePath, DataRecordSet data) {
        // FileMode.Create replaces any existing file, so each save writes the whole table.
        using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write)) {
            using (StreamWriter writer = new StreamWriter(fs)) {
                writer.WriteLine(JsonUtility.ToJson(data));
            }
        }
    }

    //Jsonを読み込む
    private DataRecordSet LoadFromJson(string filePath) {
        // A missing file is reported as null, which initialize treats as a first run.
        if (!File.Exists(filePath)) {
            return null;
        }
        using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read)) {
            using (StreamReader reader = new StreamReader(fileStream)) {
                return JsonUtility.FromJson<DataRecordSet>(reader.ReadToEnd());
            }
        }
    }

    //Jsonとしてファイルにしておく型定義
    [System.Serializable]
    public class DataRecordSet {
        /// <summary>
        /// The table size of ten comes from this initializer. InsertNewRecord and MakeDefaultRecord
        /// both use this Length.
        /// </summary>
        public DataRecord[] dataRecord = new DataRecord[10];
    }

    [System.Serializable]
    public class DataRecord {
        public int point;
        public int maxCombo;
        public int time;
        public int times;
        public string datetime;
        public bool isNewRecord;

        public DataRecord() {
        }

        /// <summary>
        /// All values arrive as float and are truncated to int.
        /// </summary>
        public DataRecord(float point, float maxCombo, float time, float times, string datetime, bool isNewRecord) {
            this.point = (int)point;
            this.maxCombo = (int)maxCombo;
            this.time = (int)time;
            this.times = (int)times;
            this.datetime = datetime;
            this.isNewRecord = isNewRecord;
        }

        public void SetIsNewRecord(bool value){
            isNewRecord = value;
        }
    }
}
