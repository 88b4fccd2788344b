/*
 * Pairs a plugin id with its display name so the pair can be sorted and compared by value.
 */
using System;

namespace OGSNET
{
    /// <summary>
    /// 2つの文字列の組 (First: プラグインID, Second: 表示名)
    /// </summary>
    public class StringPair : IComparable<StringPair>, IEquatable<StringPair>
    {
        public StringPair(string first, string second)
        {
            this.First = first;
            this.Second = second;
        }

        public string First { get; private set; }
        public string Second { get; private set; }

        public int CompareTo(StringPair other)
        {
            // Sorts by display name first and by id only on a tie, both ordinally, so ("b",
            // "Alpha") comes before ("a", "Beta").
            int result = string.Compare(this.Second, other.Second, StringComparison.Ordinal);
            return result != 0 ? result : string.Compare(this.First, other.First, StringComparison.Ordinal);
        }

        public bool Equals(StringPair other)
        {
            return other != null && this.First == other.First && this.Second == other.Second;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as StringPair);
        }

        public override int GetHashCode()
        {
            // A null side hashes as the empty string, so pairs that Equals finds equal field by
            // field always get equal hashes.
            return (this.First ?? "").GetHashCode() ^ (this.Second ?? "").GetHashCode();
        }

        public override string ToString()
        {
            return this.Second;
        }
    }
}
