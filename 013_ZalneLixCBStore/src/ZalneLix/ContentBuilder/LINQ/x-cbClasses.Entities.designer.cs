// The Store's LINQ to SQL entity classes that CBClassesDataContext (x-cbClasses.designer.cs) maps
// in its table properties but no file held. Written in the style of the generated classes there,
// with the columns their callers read and write (013 UI and UserControls, Store_Service, 002 article
// and product edit controls, 009 CB_ProductOptions, 011 CB_ArticlesListXml). Table names are as
// mapped; DotNetNukeDataContext adds the host's owner and object qualifier.
namespace ZalneLix.ContentBuilder.LINQ
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;

	/// <summary>One address of a store customer (read by the billing and shipping address steps).</summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ZalneLix_CB_StoreAddresses")]
	public partial class ZalneLix_CB_StoreAddress : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _AddressId;
		
		private int _CustomerId;
		
		private string _FirstName;
		
		private string _LastName;
		
		private string _Company;
		
		private string _Address1;
		
		private string _Address2;
		
		private string _City;
		
		private string _Country;
		
		private string _Email;
		
		private string _Fax;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnAddressIdChanging(int value);
		partial void OnAddressIdChanged();
		partial void OnCustomerIdChanging(int value);
		partial void OnCustomerIdChanged();
		partial void OnFirstNameChanging(string value);
		partial void OnFirstNameChanged();
		partial void OnLastNameChanging(string value);
		partial void OnLastNameChanged();
		partial void OnCompanyChanging(string value);
		partial void OnCompanyChanged();
		partial void OnAddress1Changing(string value);
		partial void OnAddress1Changed();
		partial void OnAddress2Changing(string value);
		partial void OnAddress2Changed();
		partial void OnCityChanging(string value);
		partial void OnCityChanged();
		partial void OnCountryChanging(string value);
		partial void OnCountryChanged();
		partial void OnEmailChanging(string value);
		partial void OnEmailChanged();
		partial void OnFaxChanging(string value);
		partial void OnFaxChanged();
		#endregion
		
		public ZalneLix_CB_StoreAddress()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AddressId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int AddressId
		{
			get
			{
				return this._AddressId;
			}
			set
			{
				if ((this._AddressId != value))
				{
					this.OnAddressIdChanging(value);
					this.SendPropertyChanging();
					this._AddressId = value;
					this.SendPropertyChanged("AddressId");
					this.OnAddressIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CustomerId", DbType="Int NOT NULL")]
		public int CustomerId
		{
			get
			{
				return this._CustomerId;
			}
			set
			{
				if ((this._CustomerId != value))
				{
					this.OnCustomerIdChanging(value);
					this.SendPropertyChanging();
					this._CustomerId = value;
					this.SendPropertyChanged("CustomerId");
					this.OnCustomerIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FirstName", DbType="NVarChar(50)")]
		public string FirstName
		{
			get
			{
				return this._FirstName;
			}
			set
			{
				if ((this._FirstName != value))
				{
					this.OnFirstNameChanging(value);
					this.SendPropertyChanging();
					this._FirstName = value;
					this.SendPropertyChanged("FirstName");
					this.OnFirstNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastName", DbType="NVarChar(50)")]
		public string LastName
		{
			get
			{
				return this._LastName;
			}
			set
			{
				if ((this._LastName != value))
				{
					this.OnLastNameChanging(value);
					this.SendPropertyChanging();
					this._LastName = value;
					this.SendPropertyChanged("LastName");
					this.OnLastNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Company", DbType="NVarChar(100)")]
		public string Company
		{
			get
			{
				return this._Company;
			}
			set
			{
				if ((this._Company != value))
				{
					this.OnCompanyChanging(value);
					this.SendPropertyChanging();
					this._Company = value;
					this.SendPropertyChanged("Company");
					this.OnCompanyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Address1", DbType="NVarChar(200)")]
		public string Address1
		{
			get
			{
				return this._Address1;
			}
			set
			{
				if ((this._Address1 != value))
				{
					this.OnAddress1Changing(value);
					this.SendPropertyChanging();
					this._Address1 = value;
					this.SendPropertyChanged("Address1");
					this.OnAddress1Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Address2", DbType="NVarChar(200)")]
		public string Address2
		{
			get
			{
				return this._Address2;
			}
			set
			{
				if ((this._Address2 != value))
				{
					this.OnAddress2Changing(value);
					this.SendPropertyChanging();
					this._Address2 = value;
					this.SendPropertyChanged("Address2");
					this.OnAddress2Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_City", DbType="NVarChar(100)")]
		public string City
		{
			get
			{
				return this._City;
			}
			set
			{
				if ((this._City != value))
				{
					this.OnCityChanging(value);
					this.SendPropertyChanging();
					this._City = value;
					this.SendPropertyChanged("City");
					this.OnCityChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Country", DbType="NVarChar(100)")]
		public string Country
		{
			get
			{
				return this._Country;
			}
			set
			{
				if ((this._Country != value))
				{
					this.OnCountryChanging(value);
					this.SendPropertyChanging();
					this._Country = value;
					this.SendPropertyChanged("Country");
					this.OnCountryChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Email", DbType="NVarChar(256)")]
		public string Email
		{
			get
			{
				return this._Email;
			}
			set
			{
				if ((this._Email != value))
				{
					this.OnEmailChanging(value);
					this.SendPropertyChanging();
					this._Email = value;
					this.SendPropertyChanged("Email");
					this.OnEmailChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fax", DbType="NVarChar(50)")]
		public string Fax
		{
			get
			{
				return this._Fax;
			}
			set
			{
				if ((this._Fax != value))
				{
					this.OnFaxChanging(value);
					this.SendPropertyChanging();
					this._Fax = value;
					this.SendPropertyChanged("Fax");
					this.OnFaxChanged();
				}
			}
		}
		
		private string _PhoneNumber;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PhoneNumber", DbType="NVarChar(50)")]
		public string PhoneNumber
		{
			get
			{
				return this._PhoneNumber;
			}
			set
			{
				if ((this._PhoneNumber != value))
				{
					this.SendPropertyChanging();
					this._PhoneNumber = value;
					this.SendPropertyChanged("PhoneNumber");
				}
			}
		}
		
		private string _ZipPostalCode;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ZipPostalCode", DbType="NVarChar(20)")]
		public string ZipPostalCode
		{
			get
			{
				return this._ZipPostalCode;
			}
			set
			{
				if ((this._ZipPostalCode != value))
				{
					this.SendPropertyChanging();
					this._ZipPostalCode = value;
					this.SendPropertyChanged("ZipPostalCode");
				}
			}
		}
		
		private string _StateProvince;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StateProvince", DbType="NVarChar(100)")]
		public string StateProvince
		{
			get
			{
				return this._StateProvince;
			}
			set
			{
				if ((this._StateProvince != value))
				{
					this.SendPropertyChanging();
					this._StateProvince = value;
					this.SendPropertyChanged("StateProvince");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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

	/// <summary>The store data of an article sold as a product, one row per article (PostId).</summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ZalneLix_CB_Products")]
	public partial class ZalneLix_CB_Product : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _PostId;
		
		private string _ProductSKU;
		
		private decimal _Price;
		
		private decimal _SalePrice;
		
		private string _ImageUrl;
		
		private string _IconUrl;
		
		private System.Nullable<System.Guid> _LM_ApplicationGuid;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnPostIdChanging(int value);
		partial void OnPostIdChanged();
		partial void OnProductSKUChanging(string value);
		partial void OnProductSKUChanged();
		partial void OnPriceChanging(decimal value);
		partial void OnPriceChanged();
		partial void OnSalePriceChanging(decimal value);
		partial void OnSalePriceChanged();
		partial void OnImageUrlChanging(string value);
		partial void OnImageUrlChanged();
		partial void OnIconUrlChanging(string value);
		partial void OnIconUrlChanged();
		partial void OnLM_ApplicationGuidChanging(System.Nullable<System.Guid> value);
		partial void OnLM_ApplicationGuidChanged();
		#endregion
		
		public ZalneLix_CB_Product()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PostId", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int PostId
		{
			get
			{
				return this._PostId;
			}
			set
			{
				if ((this._PostId != value))
				{
					this.OnPostIdChanging(value);
					this.SendPropertyChanging();
					this._PostId = value;
					this.SendPropertyChanged("PostId");
					this.OnPostIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductSKU", DbType="NVarChar(50)")]
		public string ProductSKU
		{
			get
			{
				return this._ProductSKU;
			}
			set
			{
				if ((this._ProductSKU != value))
				{
					this.OnProductSKUChanging(value);
					this.SendPropertyChanging();
					this._ProductSKU = value;
					this.SendPropertyChanged("ProductSKU");
					this.OnProductSKUChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Price", DbType="Money NOT NULL")]
		public decimal Price
		{
			get
			{
				return this._Price;
			}
			set
			{
				if ((this._Price != value))
				{
					this.OnPriceChanging(value);
					this.SendPropertyChanging();
					this._Price = value;
					this.SendPropertyChanged("Price");
					this.OnPriceChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SalePrice", DbType="Money NOT NULL")]
		public decimal SalePrice
		{
			get
			{
				return this._SalePrice;
			}
			set
			{
				if ((this._SalePrice != value))
				{
					this.OnSalePriceChanging(value);
					this.SendPropertyChanging();
					this._SalePrice = value;
					this.SendPropertyChanged("SalePrice");
					this.OnSalePriceChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImageUrl", DbType="NVarChar(500)")]
		public string ImageUrl
		{
			get
			{
				return this._ImageUrl;
			}
			set
			{
				if ((this._ImageUrl != value))
				{
					this.OnImageUrlChanging(value);
					this.SendPropertyChanging();
					this._ImageUrl = value;
					this.SendPropertyChanged("ImageUrl");
					this.OnImageUrlChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IconUrl", DbType="NVarChar(500)")]
		public string IconUrl
		{
			get
			{
				return this._IconUrl;
			}
			set
			{
				if ((this._IconUrl != value))
				{
					this.OnIconUrlChanging(value);
					this.SendPropertyChanging();
					this._IconUrl = value;
					this.SendPropertyChanged("IconUrl");
					this.OnIconUrlChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LM_ApplicationGuid", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> LM_ApplicationGuid
		{
			get
			{
				return this._LM_ApplicationGuid;
			}
			set
			{
				if ((this._LM_ApplicationGuid != value))
				{
					this.OnLM_ApplicationGuidChanging(value);
					this.SendPropertyChanging();
					this._LM_ApplicationGuid = value;
					this.SendPropertyChanged("LM_ApplicationGuid");
					this.OnLM_ApplicationGuidChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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

	/// <summary>A product type. Mapped by the context but read by no caller: the key only.</summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ZalneLix_CB_ProductTypes")]
	public partial class ZalneLix_CB_ProductType : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ProductTypeId;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnProductTypeIdChanging(int value);
		partial void OnProductTypeIdChanged();
		#endregion
		
		public ZalneLix_CB_ProductType()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductTypeId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int ProductTypeId
		{
			get
			{
				return this._ProductTypeId;
			}
			set
			{
				if ((this._ProductTypeId != value))
				{
					this.OnProductTypeIdChanging(value);
					this.SendPropertyChanging();
					this._ProductTypeId = value;
					this.SendPropertyChanged("ProductTypeId");
					this.OnProductTypeIdChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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

	/// <summary>A ContentBuilder category; top-level categories have no parent (ParentID null or 0).</summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ZalneLix_CB_Classifications")]
	public partial class ZalneLix_CB_Classification : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ClassificationID;
		
		private System.Nullable<int> _ParentID;
		
		private string _Name;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnClassificationIDChanging(int value);
		partial void OnClassificationIDChanged();
		partial void OnParentIDChanging(System.Nullable<int> value);
		partial void OnParentIDChanged();
		partial void OnNameChanging(string value);
		partial void OnNameChanged();
		#endregion
		
		public ZalneLix_CB_Classification()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClassificationID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int ClassificationID
		{
			get
			{
				return this._ClassificationID;
			}
			set
			{
				if ((this._ClassificationID != value))
				{
					this.OnClassificationIDChanging(value);
					this.SendPropertyChanging();
					this._ClassificationID = value;
					this.SendPropertyChanged("ClassificationID");
					this.OnClassificationIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentID", DbType="Int")]
		public System.Nullable<int> ParentID
		{
			get
			{
				return this._ParentID;
			}
			set
			{
				if ((this._ParentID != value))
				{
					this.OnParentIDChanging(value);
					this.SendPropertyChanging();
					this._ParentID = value;
					this.SendPropertyChanged("ParentID");
					this.OnParentIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.OnNameChanging(value);
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
					this.OnNameChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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

	/// <summary>A ContentBuilder article (a product's title, texts and image).</summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ZalneLix_CB_Articles")]
	public partial class ZalneLix_CB_Article : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ArticleID;
		
		private string _Title;
		
		private string _Description;
		
		private string _Body;
		
		private string _Image;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnArticleIDChanging(int value);
		partial void OnArticleIDChanged();
		partial void OnTitleChanging(string value);
		partial void OnTitleChanged();
		partial void OnDescriptionChanging(string value);
		partial void OnDescriptionChanged();
		partial void OnBodyChanging(string value);
		partial void OnBodyChanged();
		partial void OnImageChanging(string value);
		partial void OnImageChanged();
		#endregion
		
		public ZalneLix_CB_Article()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ArticleID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int ArticleID
		{
			get
			{
				return this._ArticleID;
			}
			set
			{
				if ((this._ArticleID != value))
				{
					this.OnArticleIDChanging(value);
					this.SendPropertyChanging();
					this._ArticleID = value;
					this.SendPropertyChanged("ArticleID");
					this.OnArticleIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="NVarChar(255)")]
		public string Title
		{
			get
			{
				return this._Title;
			}
			set
			{
				if ((this._Title != value))
				{
					this.OnTitleChanging(value);
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
					this.OnTitleChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(MAX)")]
		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if ((this._Description != value))
				{
					this.OnDescriptionChanging(value);
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
					this.OnDescriptionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Body", DbType="NVarChar(MAX)")]
		public string Body
		{
			get
			{
				return this._Body;
			}
			set
			{
				if ((this._Body != value))
				{
					this.OnBodyChanging(value);
					this.SendPropertyChanging();
					this._Body = value;
					this.SendPropertyChanged("Body");
					this.OnBodyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Image", DbType="NVarChar(255)")]
		public string Image
		{
			get
			{
				return this._Image;
			}
			set
			{
				if ((this._Image != value))
				{
					this.OnImageChanging(value);
					this.SendPropertyChanging();
					this._Image = value;
					this.SendPropertyChanged("Image");
					this.OnImageChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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

	/// <summary>A ContentBuilder author.</summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ZalneLix_CB_AuthorInfo")]
	public partial class ZalneLix_CB_AuthorInfo : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _AuthorID;
		
		private string _FirstName;
		
		private string _LastName;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnAuthorIDChanging(int value);
		partial void OnAuthorIDChanged();
		partial void OnFirstNameChanging(string value);
		partial void OnFirstNameChanged();
		partial void OnLastNameChanging(string value);
		partial void OnLastNameChanged();
		#endregion
		
		public ZalneLix_CB_AuthorInfo()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AuthorID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int AuthorID
		{
			get
			{
				return this._AuthorID;
			}
			set
			{
				if ((this._AuthorID != value))
				{
					this.OnAuthorIDChanging(value);
					this.SendPropertyChanging();
					this._AuthorID = value;
					this.SendPropertyChanged("AuthorID");
					this.OnAuthorIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FirstName", DbType="NVarChar(50)")]
		public string FirstName
		{
			get
			{
				return this._FirstName;
			}
			set
			{
				if ((this._FirstName != value))
				{
					this.OnFirstNameChanging(value);
					this.SendPropertyChanging();
					this._FirstName = value;
					this.SendPropertyChanged("FirstName");
					this.OnFirstNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastName", DbType="NVarChar(50)")]
		public string LastName
		{
			get
			{
				return this._LastName;
			}
			set
			{
				if ((this._LastName != value))
				{
					this.OnLastNameChanging(value);
					this.SendPropertyChanging();
					this._LastName = value;
					this.SendPropertyChanged("LastName");
					this.OnLastNameChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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

	/// <summary>A line of an order's shopping cart: a product (PostId), with its option, quantity and price.</summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ZalneLix_CB_ShoppingCart")]
	public partial class ZalneLix_CB_ShoppingCart : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _OrderDetailId;
		
		private int _PostId;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnOrderDetailIdChanging(int value);
		partial void OnOrderDetailIdChanged();
		partial void OnPostIdChanging(int value);
		partial void OnPostIdChanged();
		#endregion
		
		public ZalneLix_CB_ShoppingCart()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OrderDetailId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int OrderDetailId
		{
			get
			{
				return this._OrderDetailId;
			}
			set
			{
				if ((this._OrderDetailId != value))
				{
					this.OnOrderDetailIdChanging(value);
					this.SendPropertyChanging();
					this._OrderDetailId = value;
					this.SendPropertyChanged("OrderDetailId");
					this.OnOrderDetailIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PostId", DbType="Int NOT NULL")]
		public int PostId
		{
			get
			{
				return this._PostId;
			}
			set
			{
				if ((this._PostId != value))
				{
					this.OnPostIdChanging(value);
					this.SendPropertyChanging();
					this._PostId = value;
					this.SendPropertyChanged("PostId");
					this.OnPostIdChanged();
				}
			}
		}
		
		private int _OrderId;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OrderId", DbType="Int NOT NULL")]
		public int OrderId
		{
			get
			{
				return this._OrderId;
			}
			set
			{
				if ((this._OrderId != value))
				{
					this.SendPropertyChanging();
					this._OrderId = value;
					this.SendPropertyChanged("OrderId");
				}
			}
		}
		
		private System.Nullable<int> _OptionId;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OptionId", DbType="Int")]
		public System.Nullable<int> OptionId
		{
			get
			{
				return this._OptionId;
			}
			set
			{
				if ((this._OptionId != value))
				{
					this.SendPropertyChanging();
					this._OptionId = value;
					this.SendPropertyChanged("OptionId");
				}
			}
		}
		
		private decimal _Quantity;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Quantity", DbType="Decimal(18,2) NOT NULL")]
		public decimal Quantity
		{
			get
			{
				return this._Quantity;
			}
			set
			{
				if ((this._Quantity != value))
				{
					this.SendPropertyChanging();
					this._Quantity = value;
					this.SendPropertyChanged("Quantity");
				}
			}
		}
		
		private decimal _Price;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Price", DbType="Money NOT NULL")]
		public decimal Price
		{
			get
			{
				return this._Price;
			}
			set
			{
				if ((this._Price != value))
				{
					this.SendPropertyChanging();
					this._Price = value;
					this.SendPropertyChanged("Price");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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

	/// <summary>A store order. Status and shipping method are set after the order is created, so both may be null.</summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ZalneLix_CB_Orders")]
	public partial class ZalneLix_CB_Order : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _OrderID;
		
		private int _CustomerId;
		
		private System.Nullable<int> _StatusId;
		
		private System.Nullable<int> _ShippingMethodId;
		
		private string _txn_id;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnOrderIDChanging(int value);
		partial void OnOrderIDChanged();
		partial void OnCustomerIdChanging(int value);
		partial void OnCustomerIdChanged();
		partial void OnStatusIdChanging(System.Nullable<int> value);
		partial void OnStatusIdChanged();
		partial void OnShippingMethodIdChanging(System.Nullable<int> value);
		partial void OnShippingMethodIdChanged();
		partial void Ontxn_idChanging(string value);
		partial void Ontxn_idChanged();
		#endregion
		
		public ZalneLix_CB_Order()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OrderID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int OrderID
		{
			get
			{
				return this._OrderID;
			}
			set
			{
				if ((this._OrderID != value))
				{
					this.OnOrderIDChanging(value);
					this.SendPropertyChanging();
					this._OrderID = value;
					this.SendPropertyChanged("OrderID");
					this.OnOrderIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CustomerId", DbType="Int NOT NULL")]
		public int CustomerId
		{
			get
			{
				return this._CustomerId;
			}
			set
			{
				if ((this._CustomerId != value))
				{
					this.OnCustomerIdChanging(value);
					this.SendPropertyChanging();
					this._CustomerId = value;
					this.SendPropertyChanged("CustomerId");
					this.OnCustomerIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatusId", DbType="Int")]
		public System.Nullable<int> StatusId
		{
			get
			{
				return this._StatusId;
			}
			set
			{
				if ((this._StatusId != value))
				{
					this.OnStatusIdChanging(value);
					this.SendPropertyChanging();
					this._StatusId = value;
					this.SendPropertyChanged("StatusId");
					this.OnStatusIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShippingMethodId", DbType="Int")]
		public System.Nullable<int> ShippingMethodId
		{
			get
			{
				return this._ShippingMethodId;
			}
			set
			{
				if ((this._ShippingMethodId != value))
				{
					this.OnShippingMethodIdChanging(value);
					this.SendPropertyChanging();
					this._ShippingMethodId = value;
					this.SendPropertyChanged("ShippingMethodId");
					this.OnShippingMethodIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_txn_id", DbType="NVarChar(50)")]
		public string txn_id
		{
			get
			{
				return this._txn_id;
			}
			set
			{
				if ((this._txn_id != value))
				{
					this.Ontxn_idChanging(value);
					this.SendPropertyChanging();
					this._txn_id = value;
					this.SendPropertyChanged("txn_id");
					this.Ontxn_idChanged();
				}
			}
		}
		
		private System.DateTime _OrderDate;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OrderDate", DbType="DateTime NOT NULL")]
		public System.DateTime OrderDate
		{
			get
			{
				return this._OrderDate;
			}
			set
			{
				if ((this._OrderDate != value))
				{
					this.SendPropertyChanging();
					this._OrderDate = value;
					this.SendPropertyChanged("OrderDate");
				}
			}
		}
		
		private System.Nullable<System.DateTime> _PaymentDate;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaymentDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> PaymentDate
		{
			get
			{
				return this._PaymentDate;
			}
			set
			{
				if ((this._PaymentDate != value))
				{
					this.SendPropertyChanging();
					this._PaymentDate = value;
					this.SendPropertyChanged("PaymentDate");
				}
			}
		}
		
		private decimal _ShippingMethodPrice;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShippingMethodPrice", DbType="Money NOT NULL")]
		public decimal ShippingMethodPrice
		{
			get
			{
				return this._ShippingMethodPrice;
			}
			set
			{
				if ((this._ShippingMethodPrice != value))
				{
					this.SendPropertyChanging();
					this._ShippingMethodPrice = value;
					this.SendPropertyChanged("ShippingMethodPrice");
				}
			}
		}
		
		private bool _IsConfirmed;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsConfirmed", DbType="Bit NOT NULL")]
		public bool IsConfirmed
		{
			get
			{
				return this._IsConfirmed;
			}
			set
			{
				if ((this._IsConfirmed != value))
				{
					this.SendPropertyChanging();
					this._IsConfirmed = value;
					this.SendPropertyChanged("IsConfirmed");
				}
			}
		}
		
		private bool _Accepted;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Accepted", DbType="Bit NOT NULL")]
		public bool Accepted
		{
			get
			{
				return this._Accepted;
			}
			set
			{
				if ((this._Accepted != value))
				{
					this.SendPropertyChanging();
					this._Accepted = value;
					this.SendPropertyChanged("Accepted");
				}
			}
		}
		
		private System.Nullable<int> _ShippingAddressId;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShippingAddressId", DbType="Int")]
		public System.Nullable<int> ShippingAddressId
		{
			get
			{
				return this._ShippingAddressId;
			}
			set
			{
				if ((this._ShippingAddressId != value))
				{
					this.SendPropertyChanging();
					this._ShippingAddressId = value;
					this.SendPropertyChanged("ShippingAddressId");
				}
			}
		}
		
		private System.Nullable<int> _BillingAddressId;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BillingAddressId", DbType="Int")]
		public System.Nullable<int> BillingAddressId
		{
			get
			{
				return this._BillingAddressId;
			}
			set
			{
				if ((this._BillingAddressId != value))
				{
					this.SendPropertyChanging();
					this._BillingAddressId = value;
					this.SendPropertyChanged("BillingAddressId");
				}
			}
		}
		
		private bool _IsExternal;
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsExternal", DbType="Bit NOT NULL")]
		public bool IsExternal
		{
			get
			{
				return this._IsExternal;
			}
			set
			{
				if ((this._IsExternal != value))
				{
					this.SendPropertyChanging();
					this._IsExternal = value;
					this.SendPropertyChanged("IsExternal");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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

	/// <summary>An option of a product (PostId), priced on top of the product's sale price.</summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ZalneLix_CB_ProductOptions")]
	public partial class ZalneLix_CB_ProductOption : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _OptionId;
		
		private int _PostId;
		
		private string _OptionName;
		
		private string _Display;
		
		private decimal _AdditionalPrice;
		
		private bool _Active;
		
		private bool _AddTextBox;
		
		private string _TextBoxMessage;
		
		private bool _IsDefault;
		
		private int _ViewOrder;
		
		private System.Nullable<int> _DomainsNo;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnOptionIdChanging(int value);
		partial void OnOptionIdChanged();
		partial void OnPostIdChanging(int value);
		partial void OnPostIdChanged();
		partial void OnOptionNameChanging(string value);
		partial void OnOptionNameChanged();
		partial void OnDisplayChanging(string value);
		partial void OnDisplayChanged();
		partial void OnAdditionalPriceChanging(decimal value);
		partial void OnAdditionalPriceChanged();
		partial void OnActiveChanging(bool value);
		partial void OnActiveChanged();
		partial void OnAddTextBoxChanging(bool value);
		partial void OnAddTextBoxChanged();
		partial void OnTextBoxMessageChanging(string value);
		partial void OnTextBoxMessageChanged();
		partial void OnIsDefaultChanging(bool value);
		partial void OnIsDefaultChanged();
		partial void OnViewOrderChanging(int value);
		partial void OnViewOrderChanged();
		partial void OnDomainsNoChanging(System.Nullable<int> value);
		partial void OnDomainsNoChanged();
		#endregion
		
		public ZalneLix_CB_ProductOption()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OptionId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int OptionId
		{
			get
			{
				return this._OptionId;
			}
			set
			{
				if ((this._OptionId != value))
				{
					this.OnOptionIdChanging(value);
					this.SendPropertyChanging();
					this._OptionId = value;
					this.SendPropertyChanged("OptionId");
					this.OnOptionIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PostId", DbType="Int NOT NULL")]
		public int PostId
		{
			get
			{
				return this._PostId;
			}
			set
			{
				if ((this._PostId != value))
				{
					this.OnPostIdChanging(value);
					this.SendPropertyChanging();
					this._PostId = value;
					this.SendPropertyChanged("PostId");
					this.OnPostIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OptionName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string OptionName
		{
			get
			{
				return this._OptionName;
			}
			set
			{
				if ((this._OptionName != value))
				{
					this.OnOptionNameChanging(value);
					this.SendPropertyChanging();
					this._OptionName = value;
					this.SendPropertyChanged("OptionName");
					this.OnOptionNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Display", DbType="NVarChar(100)")]
		public string Display
		{
			get
			{
				return this._Display;
			}
			set
			{
				if ((this._Display != value))
				{
					this.OnDisplayChanging(value);
					this.SendPropertyChanging();
					this._Display = value;
					this.SendPropertyChanged("Display");
					this.OnDisplayChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AdditionalPrice", DbType="Money NOT NULL")]
		public decimal AdditionalPrice
		{
			get
			{
				return this._AdditionalPrice;
			}
			set
			{
				if ((this._AdditionalPrice != value))
				{
					this.OnAdditionalPriceChanging(value);
					this.SendPropertyChanging();
					this._AdditionalPrice = value;
					this.SendPropertyChanged("AdditionalPrice");
					this.OnAdditionalPriceChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Active", DbType="Bit NOT NULL")]
		public bool Active
		{
			get
			{
				return this._Active;
			}
			set
			{
				if ((this._Active != value))
				{
					this.OnActiveChanging(value);
					this.SendPropertyChanging();
					this._Active = value;
					this.SendPropertyChanged("Active");
					this.OnActiveChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AddTextBox", DbType="Bit NOT NULL")]
		public bool AddTextBox
		{
			get
			{
				return this._AddTextBox;
			}
			set
			{
				if ((this._AddTextBox != value))
				{
					this.OnAddTextBoxChanging(value);
					this.SendPropertyChanging();
					this._AddTextBox = value;
					this.SendPropertyChanged("AddTextBox");
					this.OnAddTextBoxChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TextBoxMessage", DbType="NVarChar(500)")]
		public string TextBoxMessage
		{
			get
			{
				return this._TextBoxMessage;
			}
			set
			{
				if ((this._TextBoxMessage != value))
				{
					this.OnTextBoxMessageChanging(value);
					this.SendPropertyChanging();
					this._TextBoxMessage = value;
					this.SendPropertyChanged("TextBoxMessage");
					this.OnTextBoxMessageChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsDefault", DbType="Bit NOT NULL")]
		public bool IsDefault
		{
			get
			{
				return this._IsDefault;
			}
			set
			{
				if ((this._IsDefault != value))
				{
					this.OnIsDefaultChanging(value);
					this.SendPropertyChanging();
					this._IsDefault = value;
					this.SendPropertyChanged("IsDefault");
					this.OnIsDefaultChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ViewOrder", DbType="Int NOT NULL")]
		public int ViewOrder
		{
			get
			{
				return this._ViewOrder;
			}
			set
			{
				if ((this._ViewOrder != value))
				{
					this.OnViewOrderChanging(value);
					this.SendPropertyChanging();
					this._ViewOrder = value;
					this.SendPropertyChanged("ViewOrder");
					this.OnViewOrderChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DomainsNo", DbType="Int")]
		public System.Nullable<int> DomainsNo
		{
			get
			{
				return this._DomainsNo;
			}
			set
			{
				if ((this._DomainsNo != value))
				{
					this.OnDomainsNoChanging(value);
					this.SendPropertyChanging();
					this._DomainsNo = value;
					this.SendPropertyChanged("DomainsNo");
					this.OnDomainsNoChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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

	/// <summary>A discount on a product (ProductId is the article's PostId): for all its options (IsGlobal) or one (OptionId), for a role or a user, '%' or an amount, optionally between two dates.</summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ZalneLix_CB_ProductDiscounts")]
	public partial class ZalneLix_CB_ProductDiscount : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _DiscountId;
		
		private int _ProductId;
		
		private System.Nullable<int> _OptionId;
		
		private string _DiscountName;
		
		private string _DiscountCode;
		
		private char _DiscountType;
		
		private decimal _Amount;
		
		private bool _IsGlobal;
		
		private System.Nullable<int> _AppliedRoleId;
		
		private System.Nullable<int> _AppliedUserId;
		
		private System.Nullable<System.DateTime> _DateStart;
		
		private System.Nullable<System.DateTime> _DateStop;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnDiscountIdChanging(int value);
		partial void OnDiscountIdChanged();
		partial void OnProductIdChanging(int value);
		partial void OnProductIdChanged();
		partial void OnOptionIdChanging(System.Nullable<int> value);
		partial void OnOptionIdChanged();
		partial void OnDiscountNameChanging(string value);
		partial void OnDiscountNameChanged();
		partial void OnDiscountCodeChanging(string value);
		partial void OnDiscountCodeChanged();
		partial void OnDiscountTypeChanging(char value);
		partial void OnDiscountTypeChanged();
		partial void OnAmountChanging(decimal value);
		partial void OnAmountChanged();
		partial void OnIsGlobalChanging(bool value);
		partial void OnIsGlobalChanged();
		partial void OnAppliedRoleIdChanging(System.Nullable<int> value);
		partial void OnAppliedRoleIdChanged();
		partial void OnAppliedUserIdChanging(System.Nullable<int> value);
		partial void OnAppliedUserIdChanged();
		partial void OnDateStartChanging(System.Nullable<System.DateTime> value);
		partial void OnDateStartChanged();
		partial void OnDateStopChanging(System.Nullable<System.DateTime> value);
		partial void OnDateStopChanged();
		#endregion
		
		public ZalneLix_CB_ProductDiscount()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DiscountId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int DiscountId
		{
			get
			{
				return this._DiscountId;
			}
			set
			{
				if ((this._DiscountId != value))
				{
					this.OnDiscountIdChanging(value);
					this.SendPropertyChanging();
					this._DiscountId = value;
					this.SendPropertyChanged("DiscountId");
					this.OnDiscountIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductId", DbType="Int NOT NULL")]
		public int ProductId
		{
			get
			{
				return this._ProductId;
			}
			set
			{
				if ((this._ProductId != value))
				{
					this.OnProductIdChanging(value);
					this.SendPropertyChanging();
					this._ProductId = value;
					this.SendPropertyChanged("ProductId");
					this.OnProductIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OptionId", DbType="Int")]
		public System.Nullable<int> OptionId
		{
			get
			{
				return this._OptionId;
			}
			set
			{
				if ((this._OptionId != value))
				{
					this.OnOptionIdChanging(value);
					this.SendPropertyChanging();
					this._OptionId = value;
					this.SendPropertyChanged("OptionId");
					this.OnOptionIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DiscountName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string DiscountName
		{
			get
			{
				return this._DiscountName;
			}
			set
			{
				if ((this._DiscountName != value))
				{
					this.OnDiscountNameChanging(value);
					this.SendPropertyChanging();
					this._DiscountName = value;
					this.SendPropertyChanged("DiscountName");
					this.OnDiscountNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DiscountCode", DbType="NVarChar(50)")]
		public string DiscountCode
		{
			get
			{
				return this._DiscountCode;
			}
			set
			{
				if ((this._DiscountCode != value))
				{
					this.OnDiscountCodeChanging(value);
					this.SendPropertyChanging();
					this._DiscountCode = value;
					this.SendPropertyChanged("DiscountCode");
					this.OnDiscountCodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DiscountType", DbType="NChar(1) NOT NULL")]
		public char DiscountType
		{
			get
			{
				return this._DiscountType;
			}
			set
			{
				if ((this._DiscountType != value))
				{
					this.OnDiscountTypeChanging(value);
					this.SendPropertyChanging();
					this._DiscountType = value;
					this.SendPropertyChanged("DiscountType");
					this.OnDiscountTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Amount", DbType="Money NOT NULL")]
		public decimal Amount
		{
			get
			{
				return this._Amount;
			}
			set
			{
				if ((this._Amount != value))
				{
					this.OnAmountChanging(value);
					this.SendPropertyChanging();
					this._Amount = value;
					this.SendPropertyChanged("Amount");
					this.OnAmountChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsGlobal", DbType="Bit NOT NULL")]
		public bool IsGlobal
		{
			get
			{
				return this._IsGlobal;
			}
			set
			{
				if ((this._IsGlobal != value))
				{
					this.OnIsGlobalChanging(value);
					this.SendPropertyChanging();
					this._IsGlobal = value;
					this.SendPropertyChanged("IsGlobal");
					this.OnIsGlobalChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AppliedRoleId", DbType="Int")]
		public System.Nullable<int> AppliedRoleId
		{
			get
			{
				return this._AppliedRoleId;
			}
			set
			{
				if ((this._AppliedRoleId != value))
				{
					this.OnAppliedRoleIdChanging(value);
					this.SendPropertyChanging();
					this._AppliedRoleId = value;
					this.SendPropertyChanged("AppliedRoleId");
					this.OnAppliedRoleIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AppliedUserId", DbType="Int")]
		public System.Nullable<int> AppliedUserId
		{
			get
			{
				return this._AppliedUserId;
			}
			set
			{
				if ((this._AppliedUserId != value))
				{
					this.OnAppliedUserIdChanging(value);
					this.SendPropertyChanging();
					this._AppliedUserId = value;
					this.SendPropertyChanged("AppliedUserId");
					this.OnAppliedUserIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateStart", DbType="DateTime")]
		public System.Nullable<System.DateTime> DateStart
		{
			get
			{
				return this._DateStart;
			}
			set
			{
				if ((this._DateStart != value))
				{
					this.OnDateStartChanging(value);
					this.SendPropertyChanging();
					this._DateStart = value;
					this.SendPropertyChanged("DateStart");
					this.OnDateStartChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateStop", DbType="DateTime")]
		public System.Nullable<System.DateTime> DateStop
		{
			get
			{
				return this._DateStop;
			}
			set
			{
				if ((this._DateStop != value))
				{
					this.OnDateStopChanging(value);
					this.SendPropertyChanging();
					this._DateStop = value;
					this.SendPropertyChanged("DateStop");
					this.OnDateStopChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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

	/// <summary>A role given to the buyer of a product (PostId) for NumberOfMonthYear months or years (MonthYear).</summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ZalneLix_CB_ProductRoles")]
	public partial class ZalneLix_CB_ProductRole : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _PostRoleId;
		
		private int _PostId;
		
		private int _RoleId;
		
		private char _MonthYear;
		
		private int _NumberOfMonthYear;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnPostRoleIdChanging(int value);
		partial void OnPostRoleIdChanged();
		partial void OnPostIdChanging(int value);
		partial void OnPostIdChanged();
		partial void OnRoleIdChanging(int value);
		partial void OnRoleIdChanged();
		partial void OnMonthYearChanging(char value);
		partial void OnMonthYearChanged();
		partial void OnNumberOfMonthYearChanging(int value);
		partial void OnNumberOfMonthYearChanged();
		#endregion
		
		public ZalneLix_CB_ProductRole()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PostRoleId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int PostRoleId
		{
			get
			{
				return this._PostRoleId;
			}
			set
			{
				if ((this._PostRoleId != value))
				{
					this.OnPostRoleIdChanging(value);
					this.SendPropertyChanging();
					this._PostRoleId = value;
					this.SendPropertyChanged("PostRoleId");
					this.OnPostRoleIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PostId", DbType="Int NOT NULL")]
		public int PostId
		{
			get
			{
				return this._PostId;
			}
			set
			{
				if ((this._PostId != value))
				{
					this.OnPostIdChanging(value);
					this.SendPropertyChanging();
					this._PostId = value;
					this.SendPropertyChanged("PostId");
					this.OnPostIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoleId", DbType="Int NOT NULL")]
		public int RoleId
		{
			get
			{
				return this._RoleId;
			}
			set
			{
				if ((this._RoleId != value))
				{
					this.OnRoleIdChanging(value);
					this.SendPropertyChanging();
					this._RoleId = value;
					this.SendPropertyChanged("RoleId");
					this.OnRoleIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MonthYear", DbType="NChar(1) NOT NULL")]
		public char MonthYear
		{
			get
			{
				return this._MonthYear;
			}
			set
			{
				if ((this._MonthYear != value))
				{
					this.OnMonthYearChanging(value);
					this.SendPropertyChanging();
					this._MonthYear = value;
					this.SendPropertyChanged("MonthYear");
					this.OnMonthYearChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumberOfMonthYear", DbType="Int NOT NULL")]
		public int NumberOfMonthYear
		{
			get
			{
				return this._NumberOfMonthYear;
			}
			set
			{
				if ((this._NumberOfMonthYear != value))
				{
					this.OnNumberOfMonthYearChanging(value);
					this.SendPropertyChanging();
					this._NumberOfMonthYear = value;
					this.SendPropertyChanged("NumberOfMonthYear");
					this.OnNumberOfMonthYearChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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

	/// <summary>A role given to the buyer of a product option, for NumberOfMonthYear months or years (MonthYear).</summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ZalneLix_CB_ProductOptionRoles")]
	public partial class ZalneLix_CB_ProductOptionRole : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _OptionRoleId;
		
		private int _OptionId;
		
		private int _PostId;
		
		private int _RoleId;
		
		private char _MonthYear;
		
		private int _NumberOfMonthYear;
		
		private char _SetRoleOption;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnOptionRoleIdChanging(int value);
		partial void OnOptionRoleIdChanged();
		partial void OnOptionIdChanging(int value);
		partial void OnOptionIdChanged();
		partial void OnPostIdChanging(int value);
		partial void OnPostIdChanged();
		partial void OnRoleIdChanging(int value);
		partial void OnRoleIdChanged();
		partial void OnMonthYearChanging(char value);
		partial void OnMonthYearChanged();
		partial void OnNumberOfMonthYearChanging(int value);
		partial void OnNumberOfMonthYearChanged();
		partial void OnSetRoleOptionChanging(char value);
		partial void OnSetRoleOptionChanged();
		#endregion
		
		public ZalneLix_CB_ProductOptionRole()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OptionRoleId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int OptionRoleId
		{
			get
			{
				return this._OptionRoleId;
			}
			set
			{
				if ((this._OptionRoleId != value))
				{
					this.OnOptionRoleIdChanging(value);
					this.SendPropertyChanging();
					this._OptionRoleId = value;
					this.SendPropertyChanged("OptionRoleId");
					this.OnOptionRoleIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OptionId", DbType="Int NOT NULL")]
		public int OptionId
		{
			get
			{
				return this._OptionId;
			}
			set
			{
				if ((this._OptionId != value))
				{
					this.OnOptionIdChanging(value);
					this.SendPropertyChanging();
					this._OptionId = value;
					this.SendPropertyChanged("OptionId");
					this.OnOptionIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PostId", DbType="Int NOT NULL")]
		public int PostId
		{
			get
			{
				return this._PostId;
			}
			set
			{
				if ((this._PostId != value))
				{
					this.OnPostIdChanging(value);
					this.SendPropertyChanging();
					this._PostId = value;
					this.SendPropertyChanged("PostId");
					this.OnPostIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoleId", DbType="Int NOT NULL")]
		public int RoleId
		{
			get
			{
				return this._RoleId;
			}
			set
			{
				if ((this._RoleId != value))
				{
					this.OnRoleIdChanging(value);
					this.SendPropertyChanging();
					this._RoleId = value;
					this.SendPropertyChanged("RoleId");
					this.OnRoleIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MonthYear", DbType="NChar(1) NOT NULL")]
		public char MonthYear
		{
			get
			{
				return this._MonthYear;
			}
			set
			{
				if ((this._MonthYear != value))
				{
					this.OnMonthYearChanging(value);
					this.SendPropertyChanging();
					this._MonthYear = value;
					this.SendPropertyChanged("MonthYear");
					this.OnMonthYearChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumberOfMonthYear", DbType="Int NOT NULL")]
		public int NumberOfMonthYear
		{
			get
			{
				return this._NumberOfMonthYear;
			}
			set
			{
				if ((this._NumberOfMonthYear != value))
				{
					this.OnNumberOfMonthYearChanging(value);
					this.SendPropertyChanging();
					this._NumberOfMonthYear = value;
					this.SendPropertyChanged("NumberOfMonthYear");
					this.OnNumberOfMonthYearChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SetRoleOption", DbType="NChar(1) NOT NULL")]
		public char SetRoleOption
		{
			get
			{
				return this._SetRoleOption;
			}
			set
			{
				if ((this._SetRoleOption != value))
				{
					this.OnSetRoleOptionChanging(value);
					this.SendPropertyChanging();
					this._SetRoleOption = value;
					this.SendPropertyChanged("SetRoleOption");
					this.OnSetRoleOptionChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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

	/// <summary>A licensed application (licence manager GUID) sold with a product (PostId).</summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ZalneLix_CB_ProductsLMApplications")]
	public partial class ZalneLix_CB_ProductsLMApplication : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _LMAppId;
		
		private int _PostId;
		
		private System.Guid _ApplicationGuid;
		
		private string _ApplicationName;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnLMAppIdChanging(int value);
		partial void OnLMAppIdChanged();
		partial void OnPostIdChanging(int value);
		partial void OnPostIdChanged();
		partial void OnApplicationGuidChanging(System.Guid value);
		partial void OnApplicationGuidChanged();
		partial void OnApplicationNameChanging(string value);
		partial void OnApplicationNameChanged();
		#endregion
		
		public ZalneLix_CB_ProductsLMApplication()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LMAppId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int LMAppId
		{
			get
			{
				return this._LMAppId;
			}
			set
			{
				if ((this._LMAppId != value))
				{
					this.OnLMAppIdChanging(value);
					this.SendPropertyChanging();
					this._LMAppId = value;
					this.SendPropertyChanged("LMAppId");
					this.OnLMAppIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PostId", DbType="Int NOT NULL")]
		public int PostId
		{
			get
			{
				return this._PostId;
			}
			set
			{
				if ((this._PostId != value))
				{
					this.OnPostIdChanging(value);
					this.SendPropertyChanging();
					this._PostId = value;
					this.SendPropertyChanged("PostId");
					this.OnPostIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationGuid", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ApplicationGuid
		{
			get
			{
				return this._ApplicationGuid;
			}
			set
			{
				if ((this._ApplicationGuid != value))
				{
					this.OnApplicationGuidChanging(value);
					this.SendPropertyChanging();
					this._ApplicationGuid = value;
					this.SendPropertyChanged("ApplicationGuid");
					this.OnApplicationGuidChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationName", DbType="NVarChar(100)")]
		public string ApplicationName
		{
			get
			{
				return this._ApplicationName;
			}
			set
			{
				if ((this._ApplicationName != value))
				{
					this.OnApplicationNameChanging(value);
					this.SendPropertyChanging();
					this._ApplicationName = value;
					this.SendPropertyChanged("ApplicationName");
					this.OnApplicationNameChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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
