/*
 * Holds a list of select options, each a value and text pair, and converts it to and from a JSON
 * array string. The string constructor takes either a bracketed array of option objects or another
 * format that ConvertOptionsFormat rebuilds as option objects. SplitOptions then cuts the text
 * into single objects for CJSONSerializer. GetPropertyValue writes the list back as an array with
 * quotes stored as &quot;, and GetOptionText and GetOptionValues undo that. Equals compares two
 * lists entry by entry through SameOption.
 */
namespace Meldator
{
 using System;
 using System.Collections;
 using System.Collections.Generic;
 using System.Collections.Specialized;
 using System.ComponentModel;
 using System.Drawing.Design;
 using System.Text;
 using System.Windows.Forms;
 using System.Windows.Forms.Design;

 public class CStaticSelectOptions: IGridProperty
 {
  /// <summary>
  /// Holds CStaticSelectOption entries. ToString and Equals also handle plain string entries, while
  /// the getter methods skip anything that is not an option.
  /// </summary>
  private ArrayList m_Options;

  public CStaticSelectOptions()
  {
   m_Options = new ArrayList();
  }

  public CStaticSelectOptions(string sJSONFormat)
  {
   m_Options = new ArrayList();
   // Trim removes every leading and trailing bracket, so "[]" becomes an empty string and yields
   // no options.
   if (sJSONFormat.StartsWith("[") && sJSONFormat.EndsWith("]"))
   {
    sJSONFormat = sJSONFormat.Trim(new char[] { '[', ']' });
   }
   else
   {
    // Any other input is parsed into key and text pairs and rebuilt as comma-joined option objects
    // without outer brackets.
    sJSONFormat = ConvertOptionsFormat(sJSONFormat);
   }

   string[] options = SplitOptions(sJSONFormat);

   for (int i = 0; i < options.Length; i++)
   {
    m_Options.Add(CJSONSerializer.FromJSON(options[i], typeof(CStaticSelectOption)) as CStaticSelectOption);
   }
  }

  [Browsable(false)]
  public ArrayList options
  {
   get
   {
    return m_Options;
   }
  }

  public void AddOptionEntry(string sText, string sValue)
  {
   m_Options.Add(new CStaticSelectOption(sText, sValue));
  }

  public string[] GetOptionText()
  {
   List<string> options = new List<string>();
   for (int i = 0; i < m_Options.Count; i++)
   {
    if (m_Options[i] is CStaticSelectOption)
    {
     CStaticSelectOption option = m_Options[i] as CStaticSelectOption;
     options.Add(option.text.ToString().Replace("&quot;", "\""));
    }
   }

   return options.ToArray();
  }

  public string[] GetOptionValues()
  {
   List<string> options = new List<string>();
   for (int i = 0; i < m_Options.Count; i++)
   {
    if (m_Options[i] is CStaticSelectOption)
    {
     CStaticSelectOption option = m_Options[i] as CStaticSelectOption;
     options.Add(option.value.ToString().Replace("&quot;", "\""));
    }
   }

   return options.ToArray();
  }

  public bool HasOptions()
  {
     if (m_Options.Count > 0)
     {
        return true;
     }

     return false;
  }

  public string GetPropertyValue(PropertySpecEventArgs EventArg)
  {
   string sValue = string.Empty;
   // Returns an empty string when the argument holds no CStaticSelectOptions, and "[]" when it
   // holds an empty one. The entries written come from this instance's list.
   if (EventArg.Value is CStaticSelectOptions)
   {
    if ((EventArg.Value as CStaticSelectOptions).HasOptions())
    {
     StringBuilder sb = new StringBuilder("[");

     for (int i = 0; i < m_Options.Count; i++)
     {
      CStaticSelectOption option = m_Options[i] as CStaticSelectOption;
      // Quotes inside value and text are stored as &quot; so they cannot end the string early, and
      // GetOptionText and GetOptionValues turn them back into quotes.
      string sjson = string.Format(@"""value"":""{0}"",""text"":""{1}""", option.value.Replace("\"", "&quot;"), option.text.Replace("\"", "&quot;"));
      sjson = "{" + sjson + "},";
      sb.Append(sjson);
      }
     sValue = sb.ToString();
     // Drops the comma after the last object, so one option with value a and text B gives
     // [{"value":"a","text":"B"}].
     sValue = sValue.TrimEnd(new char[] { ',' });

     return sValue + "]";
    }
    else
    {
     sValue = "[]";
    }
   }

   return sValue;
  }

  /// <summary>
  /// Joins option texts and plain string entries with commas, for example "Red,Green".
  /// </summary>
  public override string ToString()
  {
   if (m_Options.Count == 0)
   {
    return string.Empty;
   }
   List<string> options = new List<string>();
   for (int i = 0; i < m_Options.Count; i++)
   {
    if (m_Options[i] is CStaticSelectOption)
    {
     CStaticSelectOption option = m_Options[i] as CStaticSelectOption;
     options.Add(option.text);
    }
    else if (m_Options[i] is string)
    {
     options.Add(m_Options[i] as string);
    }
   }

   return string.Join(",", options.ToArray());
  }

  public override bool Equals(object obj)
  {
   if (obj is CStaticSelectOptions)
   {
    CStaticSelectOptions colOptions = obj as CStaticSelectOptions;
    if (colOptions.m_Options.Count != m_Options.Count)
    {
     return false;
    }
    for (int i = 0; i < colOptions.m_Options.Count; i++)
    {
     // Entries match when their value and text match. Lists of different length are never equal.
     int index = -1;
     // Each entry is searched for anywhere in this list, so order does not matter: lists A,B and
     // B,A are equal.
     for (int j = 0; j < m_Options.Count; j++)
     {
      if (SameOption(m_Options[j], colOptions.m_Options[i]))
      {
       index = j;
       break;
      }
     }
     // Both casts give null for option entries, so once SameOption finds a match the entry counts
     // as equal.
     if (index >= 0)
     {
      string option = m_Options[index] as string;
      string colOption = colOptions.m_Options[i] as string;
      if (option != colOption)
      {
       return false;
      }
     }
     else
     {
      return false;
     }
    }
   }

   return true;
  }

  public override int GetHashCode()
  {
   return base.GetHashCode();
  }

  /// <summary>
  /// Option objects match on value and text together. Anything else falls back to object.Equals, so
  /// two strings match by content.
  /// </summary>
  private static bool SameOption(object a, object b)
  {
   CStaticSelectOption optionA = a as CStaticSelectOption;
   CStaticSelectOption optionB = b as CStaticSelectOption;
   if (optionA != null && optionB != null)
   {
    return object.Equals(optionA.value, optionB.value) && object.Equals(optionA.text, optionB.text);
   }
   return object.Equals(a, b);
  }

  private static string[] SplitOptions(string sOptions)
  {
   // An empty string gives no entries. Otherwise, without "},{" the whole text is one option.
   if (sOptions.Length == 0)
   {
    return new string[0];
   }
   if (!sOptions.Contains("},{"))
   {
    return new string[] { sOptions };
   }

   List<string> options = new List<string>();

   var message = sOptions;
   var start = 0;
   // For "{a},{b}" the first match is at 3. Stepping past the closing brace cuts "{a}", the next
   // piece starts at 5 after the comma, and "{b}" is added after the loop.
   var index = message.IndexOf("},{");
   while (index != -1)
   {
    index++;
    options.Add(message.Substring(start, index - start));
    start = index + 1;
    index = message.IndexOf("},{", index);
   }
   options.Add(message.Substring(start, message.Length - start));

   return options.ToArray();
  }

  /// <summary>
  /// Each parsed key becomes an option value and its entry becomes the text, in dictionary order.
  /// For keys x and y the output is {"value":"x","text":...},{"value":"y","text":...} without
  /// brackets, ready for SplitOptions.
  /// </summary>
  private static string ConvertOptionsFormat(string sOriginalFormat)
  {
   OrderedDictionary options = new OrderedDictionary();

   CJSONParser.ParseJsonString(sOriginalFormat, options);

   StringBuilder sb = new StringBuilder();
   foreach (string key in options.Keys)
   {
    string sjson = string.Format(@"""value"":""{0}"",""text"":""{1}""", key, options[key] as string);
    sjson = "{" + sjson + "},";
    sb.Append(sjson);
   }

   return sb.ToString().TrimEnd(new char[] { ',' });
  }
 }
}
