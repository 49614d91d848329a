using System;
using System.Collections.Generic;

/// <summary>
/// Base of a CSV table: the first row names the columns, ID first; every other row is one id.
/// InitData reads the table and then runs OnInitData.
/// </summary>
public abstract class IData
{
    private List<string> mColumns = new List<string>();
    private Dictionary<int, string[]> mRows = new Dictionary<int, string[]>();

    /// <summary>
    /// The ids in table order.
    /// </summary>
    protected List<int> IDList { get; private set; } = new List<int>();

    public void InitData(string path)
    {
        mColumns.Clear();
        mRows.Clear();
        IDList.Clear();
        ResTextAsset res = ObjectLoader.LoadTextAsset(path);
        if (res == null)
        {
            Logger.Error("Data Load Failed!!!! path=" + path);
            return;
        }

        string[] lines = res.pText.text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        res.Destroy();
        mColumns.AddRange(lines[0].Split(','));
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].Split(',');
            int id = int.Parse(cells[0]);
            IDList.Add(id);
            mRows[id] = cells;
        }
        OnInitData();
    }

    protected virtual void OnInitData()
    {
    }

    /// <summary>
    /// The cell of the column in the row of the id; null when either is missing.
    /// </summary>
    public string GetProperty(string column, int id)
    {
        int index = mColumns.IndexOf(column);
        if (index < 0 || !mRows.ContainsKey(id))
        {
            return null;
        }
        return mRows[id][index];
    }
}
