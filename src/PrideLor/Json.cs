/*
 * Parses JSON text into IJsonNode trees and defines the string node. Parse wraps the text in a
 * ScanObj whose seed field is a shared cursor index; Scan skips leading whitespace, ScanFirst
 * picks a node type from the first other character, and that node's own Scan consumes its text and
 * moves seed past it. Any exception raised while parsing is rethrown inside one that carries the
 * input. The string node quotes and escapes on output and unescapes on input, while every array,
 * dictionary, double and bool member on it throws NotImplementedException.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            namespace Json
            {
                public class Json
                {
                    /// <summary>
                    /// Cursor state passed between scanners: json is the whole input and seed is
                    /// the index of the current node's first character; the string node's Scan
                    /// moves it just past the closing quote.
                    /// </summary>
                    public class ScanObj
                    {
                        public string json;
                        public int seed;
                    }

                    /// <summary>
                    /// Starts the cursor at 0 and returns the first value found, or null for empty
                    /// or all-whitespace text; a null json fails inside the try and comes out
                    /// wrapped too.
                    /// </summary>
                    public static IJsonNode Parse(string json)
                    {
                        try
                        {
                            ScanObj sobj = new ScanObj();
                            sobj.json = json;
                            sobj.seed = 0;
                            return Json.Scan(sobj);
                        }
                        catch (Exception ex)
                        {
                            // The original exception stays reachable as InnerException, and the
                            // message includes the whole input, which can be long.
                            throw new Exception("parse err:" + json, ex);
                        }
                    }

                    /// <summary>
                    /// Creates an empty node for one character: whitespace gives null so the caller
                    /// keeps looking, '{' gives an object, '[' an array, '"' a string, and any
                    /// other character, such as a digit or 't', a number node.
                    /// </summary>
                    internal static IJsonNode ScanFirst(char c)
                    {
                        if (c == ' ' || c == '\n' || c == '\r' || c == '\t')
                        {
                            //  跳过空格
                            return null;
                        }

                        if (c == '{')
                        {
                            return new JsonNode_Object();
                        }
                        else if (c == '[')
                        {
                            return new JsonNode_Array();
                        }
                        else if (c == '"')
                        {
                            return new JsonNode_ValueString();
                        }
                        else
                        {
                            return new JsonNode_ValueNumber();
                        }
                    }

                    /// <summary>
                    /// Only the first value is read; whatever follows it is not examined. Example:
                    /// for two spaces followed by "ab", index 2 holds the quote, so seed becomes 2
                    /// and the string node starts reading at index 3.
                    /// </summary>
                    internal static IJsonNode Scan(ScanObj scan)
                    {
                        for (int i = 0; i < scan.json.Length; i++)
                        {
                            var node = ScanFirst(scan.json[i]);
                            if (node != null)
                            {
                                scan.seed = i;
                                node.Scan(scan);
                                return node;
                            }
                        }
                        return null;
                    }
                }


                /// <summary>
                /// Leaf node for a JSON string; value stays null until the constructor, Scan or
                /// SetValue(string) assigns it.
                /// </summary>
                public class JsonNode_ValueString : IJsonNode
                {
                    public JsonNode_ValueString()
                    {
                    }

                    public JsonNode_ValueString(string value)
                    {
                        this.value = value;
                    }

                    public string value { get; set; }
                    /// <summary>
                    /// Returns the raw value with no quotes or escaping, or null when unset.
                    /// </summary>
                    public override string ToString()
                    {
                        return value;
                    }

                    #region IJsonNode 成员

                    public JsonType type
                    {
                        get { return JsonType.Value_String; }
                    }

                    /// <summary>
                    /// Backslashes are doubled before quotes are escaped, because the other order
                    /// would double the backslashes just added. Example: the stored text a"b\c is
                    /// written as "a\"b\\c".
                    /// </summary>
                    public void ConvertToString(System.Text.StringBuilder sb)
                    {
                        sb.Append('"');
                        // A null value still writes an empty pair of quotes, not the literal null.
                        if (value != null)
                        {
                            string sane = value.Replace("\\", "\\\\");
                            sane = sane.Replace("\"", "\\\"");
                            sb.Append(sane);
                        }
                        sb.Append('"');
                    }

                    /// <summary>
                    /// spacesub is ignored; a single string has no layout to indent.
                    /// </summary>
                    public void ConvertToStringWithFormat(StringBuilder sb, int spacesub)
                    {
                        ConvertToString(sb);
                    }

                    /// <summary>
                    /// Produces exactly the same text as ConvertToString.
                    /// </summary>
                    public void ConvertToStringPhp(StringBuilder sb)
                    {
                        sb.Append('"');
                        if (value != null)
                        {
                            string sane = value.Replace("\\", "\\\\");
                            sane = sane.Replace("\"", "\\\"");
                            sb.Append(sane);
                        }
                        sb.Append('"');
                    }

                    public void ConvertToStringPhpWithFormat(StringBuilder sb, int spacesub)
                    {
                        ConvertToStringPhp(sb);
                    }

                    /// <summary>
                    /// Reads from just after the opening quote at seed up to the next unescaped
                    /// quote, building the unescaped text.
                    /// </summary>
                    public void Scan(Json.ScanObj scan)
                    {
                        string ret = String.Empty;
                        for (int i = scan.seed + 1; i < scan.json.Length; i++)
                        {
                            char c = scan.json[i];
                            if (c == '\\')
                            {
                                // Skips the backslash; if it is the last character of the input,
                                // the next read is out of range and throws.
                                ++i;
                                c = scan.json[i];
                                // n, t, r, b and f become control characters; any other escaped
                                // character, such as a quote, a backslash or a slash, is kept as
                                // itself.
                                if (c == 'n') c = '\n';
                                else if (c == 't') c = '\t';
                                else if (c == 'r') c = '\r';
                                else if (c == 'b') c = '\b';
                                else if (c == 'f') c = '\f';
                                else if (c == 'u')
                                {
                                    c = (char)Convert.ToInt32(scan.json.Substring(i + 1, 4), 16);
                                    i += 4;
                                }
                                ret += c;
                            }
                            else if (c == '"')
                            {
                                scan.seed = i + 1;  //  扫描完成，跳过引号
                                break;
                            }
                            else
                            {
                                ret += c;
                            }
                        }
                        // With no closing quote the loop simply ends: value gets all the text
                        // read, and seed is not moved.
                        value = ret;
                    }

                    /// <summary>
                    /// As a leaf, it resolves only an empty or null path, to itself; any other path
                    /// returns null.
                    /// </summary>
                    public IJsonNode Get(string path)
                    {
                        if (string.IsNullOrEmpty(path)) return this;
                        return null;
                    }

                    #endregion

                    #region IJsonNode 成员

                    public IJsonNode GetArrayItem(int index)
                    {
                        throw new NotImplementedException();
                    }

                    public IJsonNode GetDictItem(string key)
                    {
                        throw new NotImplementedException();
                    }

                    public void AddArrayValue(IJsonNode node)
                    {
                        throw new NotImplementedException();
                    }

                    public void AddArrayValue(double value)
                    {
                        throw new NotImplementedException();
                    }

                    public void AddArrayValue(bool value)
                    {
                        throw new NotImplementedException();
                    }

                    public void AddArrayValue(string value)
                    {
                        throw new NotImplementedException();
                    }

                    public void SetArrayValue(int index, IJsonNode node)
                    {
                        throw new NotImplementedException();
                    }

                    public void SetArrayValue(int index, double value)
                    {
                        throw new NotImplementedException();
                    }

                    public void SetArrayValue(int index, bool value)
                    {
                        throw new NotImplementedException();
                    }

                    public void SetArrayValue(int index, string value)
                    {
                        throw new NotImplementedException();
                    }

                    public void SetDictValue(string key, IJsonNode node)
                    {
                        throw new NotImplementedException();
                    }

                    public void SetDictValue(string key, double value)
                    {
                        throw new NotImplementedException();
                    }

                    public void SetDictValue(string key, bool value)
                    {
                        throw new NotImplementedException();
                    }

                    public void SetDictValue(string key, string value)
                    {
                        throw new NotImplementedException();
                    }

                    public void SetValue(double value)
                    {
                        throw new NotImplementedException();
                    }

                    /// <summary>
                    /// The one working setter; it stores the text as given, with no escaping.
                    /// </summary>
                    public void SetValue(string value)
                    {
                        this.value = value;
                    }

                    public void SetValue(bool value)
                    {
                        throw new NotImplementedException();
                    }

                    public double AsDouble()
                    {
                        throw new NotImplementedException();
                    }

                    /// <summary>
                    /// TryParse leaves i at 0 on failure, so null, empty, non-integer or
                    /// out-of-range text all yield 0. Example: "42" gives 42, while "4.2" and
                    /// "true" give 0.
                    /// </summary>
                    public int AsInt()
                    {
                        try
                        {
                            int i = 0;
                            System.Int32.TryParse(this.value, out i);
                            return i;
                        }
                        finally
                        {
                        }
                    }

                    public bool AsBool()
                    {
                        throw new NotImplementedException();
                    }

                    /// <summary>
                    /// Always false, even when value is null.
                    /// </summary>
                    public bool IsNull()
                    {
                        return false;
                    }

                    public string AsString()
                    {
                        return this.value;
                    }

                    public IList<IJsonNode> AsList()
                    {
                        throw new NotImplementedException();
                    }

                    public IDictionary<string, IJsonNode> asDict()
                    {
                        throw new NotImplementedException();
                    }

                    public bool HaveDictItem(string key)
                    {
                        throw new NotImplementedException();
                    }

                    /// <summary>
                    /// Allows assigning the node to a string variable; a null node reference throws
                    /// NullReferenceException because m.value is read directly.
                    /// </summary>
                    public static implicit operator string(JsonNode_ValueString m)
                    {
                        return m.value;
                    }

                    public int GetListCount()
                    {
                        throw new NotImplementedException();
                    }

                    #endregion
                }
            }
        }
    }
}
