/*
 * Holds one saved login (plugin id, user name, password) and defines ordering and equality over
 * it. Comparison looks only at UserName and then PluginId, so Password never affects ==, Equals or
 * sorting. Entries without a user name sort after all named ones. It converts explicitly to the
 * plugin-side Account, which carries just the credentials.
 */
using System;

namespace OGSNET
{
	[Serializable]
	public struct AccountData : IComparable, IComparable<AccountData>, IEquatable<AccountData>
	{
		public string PluginId;
		public string UserName;
		public string Password;
		
		public AccountData(string pluginId, string userName, string password)
		{
			this.PluginId = pluginId;
			this.UserName = userName;
			this.Password = password;
		}
		
		/// <summary>
		/// Leaves both credentials null, so IsEnable is false for such an entry.
		/// </summary>
		public AccountData(string pluginId) : this(pluginId, null, null)
		{
			
		}

		public static explicit operator OGSNET.Plugin.Account(AccountData account)
		{
			return new OGSNET.Plugin.Account(account.UserName, account.Password);
		}

		public bool IsEnable
		{
			get
			{
				return (this.UserName != null) && (this.Password != null);
			}
		}
		
		public static bool operator ==(AccountData self, AccountData other)
		{
			return self.Equals(other);
		}
		
		public static bool operator !=(AccountData self, AccountData other)
		{
			return !self.Equals(other);
		}
		
		public static bool operator <(AccountData self, AccountData other)
		{
			return self.CompareTo(other) < 0;
		}
		
		public static bool operator <=(AccountData self, AccountData other)
		{
			return self.CompareTo(other) <= 0;
		}
		
		public static bool operator >(AccountData self, AccountData other)
		{
			return self.CompareTo(other) > 0;
		}
		
		public static bool operator >=(AccountData self, AccountData other)
		{
			return self.CompareTo(other) >= 0;
		}
		
		/// <summary>
		/// Orders by UserName, then PluginId; e.g. ("b","alice") sorts before ("a","bob") despite
		/// its plugin id. PluginId must be non-null whenever the tie-break is reached, since
		/// CompareTo is called on it.
		/// </summary>
		public int CompareTo(AccountData other)
		{
			if (this.UserName == null)
			{
				if (other.UserName == null)
				{
					return this.PluginId.CompareTo(other.PluginId);
				}
				return 1;
			}
			if (other.UserName == null)
			{
				return -1;
			}
			if (this.UserName != other.UserName)
			{
				return this.UserName.CompareTo(other.UserName);
			}
			return this.PluginId.CompareTo(other.PluginId);
		}
		
		public int CompareTo(object other)
		{
			if (other is AccountData)
			{
				return this.CompareTo((AccountData)other);
			}
			// Any other object, null included, is rejected.
			throw new System.ArgumentException();
		}
		
		public bool Equals(AccountData other)
		{
			return this.CompareTo(other) == 0;
		}
		
		public override bool Equals(object obj)
		{
			return (obj is AccountData) && this.Equals((AccountData)obj);
		}

		/// <summary>
		/// The account combo box displays this text.
		/// </summary>
		public override string ToString()
		{
			return this.UserName;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
