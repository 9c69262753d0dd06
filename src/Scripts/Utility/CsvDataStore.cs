using System.Collections.Generic;
using System.IO;
using System;

/// <summary>
/// This file has a simple class for reading in CSV (Comma Separated Value) files.
/// 
/// CSV data is very easy to read and write in many applications. It can be edited with any text editor or side-by-side 
/// with Excel, enabling easy sorting and columnar data editing.
/// 
/// The first row of the file holds the column names. ColumnMappings maps each column name, lowercased and with
/// spaces replaced by underscores, to its index. FirstColumnToRowMappings maps the first cell of each data row
/// to the index of that row.
/// 
/// Finally, CsvRow is derived from a list of strings, so you can use all your ordinary list functions on it, including Add(), Insert(),
/// Count, etc.
/// </summary>
public class CsvDataStore
{
    public string[] Columns;
    /// <summary>
    /// Keys are normalised, so "Max HP" becomes "max_hp". Lookups use the title exactly as passed,
    /// so callers must give the normalised form.
    /// </summary>
    public Dictionary<string, int> ColumnMappings = new Dictionary<string, int>();
    /// <summary>
    /// On a duplicate first cell, the later row wins after a warning.
    /// </summary>
    public Dictionary<string, int> FirstColumnToRowMappings = new Dictionary<string, int>();

    List<CsvRow> rows = new List<CsvRow>();

    public CsvDataStore(Stream stream)
    {
        // The reader is not disposed here, so the stream stays open and stays the caller's to
        // close.
        init(new CsvFileReader(stream));
    }

    public CsvDataStore(string filename)
    {
        using (CsvFileReader reader = new CsvFileReader(filename))
            init(reader);
    }

    public int NumRows
    {
        get {
            return rows.Count;
        }
    }

    void init(CsvFileReader reader)
    {
        // Read in column names
        CsvRow row = new CsvRow();
        // The first row is the header. If the same name appears twice after normalising,
        // Dictionary.Add throws.
        reader.ReadRow(row);
        for (int i = 0; i < row.Count; i++)
        {
            ColumnMappings.Add(row[i].ToLower().Replace(" ", "_"), i);
        }

        // Read in data rows
        while (!reader.EndOfStream)
        {
            CsvRow rowString = new CsvRow();
            // A blank line makes ReadRow return false and is skipped, so row numbers count only
            // non-blank data lines.
            if (reader.ReadRow(rowString))
            {
                // Index 0 exists because ReadRow returns true only when at least one field was
                // read.
                if (FirstColumnToRowMappings.ContainsKey(rowString[0]))
                    Log.Warning("Duplicate key {0}", rowString[0]);
                FirstColumnToRowMappings[rowString[0]] = rows.Count;
                rows.Add(rowString);
            }
        }

    }

    public CsvRow GetRow(int rowNum)
    {
        return rows[rowNum];
    }


    public CsvRow GetRowByFirstColumn(string entry)
    {
        try
        {
            // An unknown entry throws KeyNotFoundException, which is logged and then rethrown.
            int rowNum = FirstColumnToRowMappings[entry];
            return rows[rowNum];
        }
        catch
        {
            Log.Error("Exception thrown getting row by first column for entry={0}", entry);
            throw;
        }
    }

    public string Get(int rowNum, string title)
    {
        try
        {
            return rows[rowNum][ColumnMappings[title]];
        }
        catch
        {
            Log.Error("Exception thrown getting rowNum={0} with title={1}", rowNum, title );
            throw;
        }
        
    }

    public int GetInt(int rowNum, string title)
    {
        try
        {
            // An empty cell throws FormatException here. The GetInt overload that takes a
            // first-column key returns 0 instead.
            return Convert.ToInt32(rows[rowNum][ColumnMappings[title]]);
        }
        catch
        {
            Log.Error("Exception thrown getting rowNum={0} with title={1}", rowNum, title);
            throw;
        }
    }

    public string Get(string firstColName, string title)
    {
        // Only a missing row is logged, by GetRowByFirstColumn. An unknown title throws without a
        // log.
        return GetRowByFirstColumn(firstColName)[ColumnMappings[title]];
    }

    public string GetString(string firstColName, string title)
    {
        return (GetRowByFirstColumn(firstColName))[ColumnMappings[title]];
    }

    public bool GetBool(string firstColName, string title)
    {
        string str = (GetRowByFirstColumn(firstColName))[ColumnMappings[title]];
        if (string.IsNullOrEmpty(str))
        {
            return false;
        }
        // Only the first character is checked, so "true", "Yes" and "10" are true, and "0", "no"
        // and "x" are false.
        return str[0] == 'T' || str[0] == 't' || str[0] == '1' || str[0] == 'y' || str[0] == 'Y';
    }

    public int GetInt(string firstColName, string title)
    {
        string str = (GetRowByFirstColumn(firstColName))[ColumnMappings[title]];
        if (string.IsNullOrEmpty(str))
        {
            return 0;
        }
        // Parsed with the current culture. Text that is not a whole number, such as "1.5", throws.
        return Convert.ToInt32(str);
    }
}

/// <summary>
/// Class to store one CSV row
/// </summary>
public class CsvRow : List<string>
{
    public string LineText { get; set; }

    public int GetInt(int index)
    {
        // An out-of-range index throws ArgumentException here rather than
        // ArgumentOutOfRangeException.
        if (index < 0 || index >= Count)
            throw new ArgumentException();

        return Convert.ToInt32(this[index]);
    }

    public int GetInt(int index, int defaultValue)
    {
        if (index < 0 || index >= Count)
            throw new ArgumentException();

        // Only an empty cell gets the default. Non-numeric text still throws.
        if (String.IsNullOrEmpty(this[index]))
            return defaultValue;

        return Convert.ToInt32(this[index]);
    }

    public float GetFloat(int index)
    {
        if (index < 0 || index >= Count)
            throw new ArgumentException();

        return (float)Convert.ToDouble(this[index]);
    }

    public float GetFloat(int index, float defaultValue)
    {
        if (index < 0 || index >= Count)
            throw new ArgumentException();

        if (String.IsNullOrEmpty(this[index]))
            return defaultValue;


        return (float)Convert.ToDouble(this[index]);
    }

    public string GetString(int index)
    {
        if (index < 0 || index >= Count)
            throw new ArgumentException();

        return this[index];
    }
}

/// <summary>
/// Class to read in a CSV file from a stream.
/// </summary>
public class CsvFileReader : StreamReader
{
    /// <summary>
    /// Constructor that takes a stream input.
    /// </summary>
    /// <param name="stream"></param>
    public CsvFileReader(Stream stream)
        : base(stream)
    {
    }

    public CsvFileReader(string filename) : base(filename)
    {
    }

    /// <summary>
    /// Reads a row of data from a CSV file
    /// </summary>
    /// <param name="row"></param>
    /// <returns></returns>
    public bool ReadRow(CsvRow row)
    {
        // One physical line is one row, so a quoted field cannot hold a line break.
        row.LineText = ReadLine();
        // An empty line or the end of the stream returns false. The row's earlier items are left
        // untouched.
        if (String.IsNullOrEmpty(row.LineText))
            return false;

        int pos = 0;
        // rows counts the fields filled in this call. Existing items are overwritten and leftovers
        // are trimmed at the end, so a CsvRow can be reused.
        int rows = 0;
        
        while (pos < row.LineText.Length)
        {
            string value;

            // Special handling for quoted field
            if (row.LineText[pos] == '"')
            {
                // Skip initial quote
                pos++;
                
                // Parse quoted value
                int start = pos;
                while (pos < row.LineText.Length)
                {
                    // Test for quote character
                    if (row.LineText[pos] == '"')
                    {
                        // Found one
                        pos++;

                        // If two quotes together, keep one
                        // Otherwise, indicates end of value
                        if (pos >= row.LineText.Length || row.LineText[pos] != '"')
                        {
                            // Leaves pos on the closing quote, so the Substring below excludes it.
                            pos--;
                            break;
                        }
                    }
                    pos++;
                }
                // Without a closing quote, the value runs to the end of the line.
                value = row.LineText.Substring(start, pos - start);
                // For example, "a""b" yields a"b.
                value = value.Replace("\"\"", "\"");
            }
            else
            {
                // Parse unquoted value
                int start = pos;
                while (pos < row.LineText.Length && row.LineText[pos] != ',')
                    pos++;
                value = row.LineText.Substring(start, pos - start);
            }

            // Add field to list
            if (rows < row.Count)
                row[rows] = value;
            else
                row.Add(value);
            rows++;
            
            // Eat up to and including next comma
            while (pos < row.LineText.Length && row.LineText[pos] != ',')
                pos++;
            // Any text between a closing quote and the next comma is dropped, so "ab"x,c yields ab
            // and c.
            if (pos < row.LineText.Length)
                pos++;
        }
        // A trailing comma means one more, empty field
        if (row.LineText.Length > 0 && row.LineText[row.LineText.Length-1] == ',')
        {
            // The loop ends after eating the final comma, so the empty last field would be lost
            // without this. "a,b," yields a, b and "".
            row.Add(string.Empty);
            // The trim loop below removes items left over from an earlier, longer row.
            rows++;
        }
        // Delete any unused items
        while (row.Count > rows)
            row.RemoveAt(rows);

        // Return true if any columns read
        return (row.Count > 0);
    }
}
