#pragma warning disable 1591

namespace ZalneLix.ContentBuilder.LINQ
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="zalnelix")]
	public class CBSettingsContext : global::BrandonHaynes.ModelAdapter.DotNetNukeDataContext
	{
		private static global::System.Data.Linq.Mapping.MappingSource mappingSource = new global::System.Data.Linq.Mapping.AttributeMappingSource();

		/// <summary>Initialize a new current context using ContentBuilder settings from web.config</summary>
		public CBSettingsContext() :
				base(global::ZalneLix.ContentBuilder.Properties.Settings.Default.zalnelixConnectionString, mappingSource)
		{
		}
		/// <summary>Initialize a new current context using explicitly specified connection information</summary>
		public CBSettingsContext(string connection) :
				base(connection, mappingSource)
		{
		}
		/// <summary>Initialize a new current context using an explicit connection object </summary>
		public CBSettingsContext(global::System.Data.IDbConnection connection) :
				base(connection, mappingSource)
		{
		}
		/// <summary>Initialize a new current context using an alternate database ownership and an explicit connection string</summary>
		public CBSettingsContext(string connection, global::System.Data.Linq.Mapping.MappingSource mappingSource) :
				base(connection, mappingSource)
		{
		}
		/// <summary>Initialize a new  current context using an alternate database ownership and an existing connection</summary>
		public CBSettingsContext(global::System.Data.IDbConnection connection, global::System.Data.Linq.Mapping.MappingSource mappingSource) :
				base(connection, mappingSource)
		{
		}
		
		public global::System.Data.Linq.Table<ZalneLix_CB_Setting> ZalneLix_CB_Settings
		{
			get
			{
				return this.GetTable<ZalneLix_CB_Setting>();
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ZalneLix_CB_Settings")]
	public class ZalneLix_CB_Setting : global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged
	{
		private string _SettingName;
		
		private string _SettingValue;
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		public event PropertyChangingEventHandler PropertyChanging;
	
		public event PropertyChangedEventHandler PropertyChanged;
		public ZalneLix_CB_Setting()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SettingName", DbType="NVarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string SettingName
		{
			get
			{
				return this._SettingName;
			}
			set
			{
				if ((this._SettingName != value))
				{
					this.SendPropertyChanging();
					this._SettingName = value;
					this.SendPropertyChanged("SettingName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SettingValue", DbType="NVarChar(2000) NOT NULL", CanBeNull=false)]
		public string SettingValue
		{
			get
			{
				return this._SettingValue;
			}
			set
			{
				if ((this._SettingValue != value))
				{
					this.SendPropertyChanging();
					this._SettingValue = value;
					this.SendPropertyChanged("SettingValue");
				}
			}
		}
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
