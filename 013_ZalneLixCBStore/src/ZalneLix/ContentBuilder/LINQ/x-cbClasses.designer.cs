namespace ZalneLix.ContentBuilder.LINQ
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="storedb2")]
	public partial class CBClassesDataContext : BrandonHaynes.ModelAdapter.DotNetNukeDataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		#endregion
		
    public CBClassesDataContext(string connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public CBClassesDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public CBClassesDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public CBClassesDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		

		public System.Data.Linq.Table<ZalneLix_CB_CustomersUser> ZalneLix_CB_CustomersUsers
		{
			get
			{
				return this.GetTable<ZalneLix_CB_CustomersUser>();
			}
		}
		
		public System.Data.Linq.Table<ZalneLix_CB_OrderPayment> ZalneLix_CB_OrderPayments
		{
			get
			{
				return this.GetTable<ZalneLix_CB_OrderPayment>();
			}
		}
		
		public System.Data.Linq.Table<ZalneLix_CB_OrderStatus> ZalneLix_CB_OrderStatus
		{
			get
			{
				return this.GetTable<ZalneLix_CB_OrderStatus>();
			}
		}
		
		public System.Data.Linq.Table<ZalneLix_CB_ShippingMethod> ZalneLix_CB_ShippingMethods
		{
			get
			{
				return this.GetTable<ZalneLix_CB_ShippingMethod>();
			}
		}
		
		public System.Data.Linq.Table<ZalneLix_CB_StoreAddress> ZalneLix_CB_StoreAddresses
		{
			get
			{
				return this.GetTable<ZalneLix_CB_StoreAddress>();
			}
		}
		public System.Data.Linq.Table<ZalneLix_CB_Product> ZalneLix_CB_Products
		{
			get
			{
				return this.GetTable<ZalneLix_CB_Product>();
			}
		}
		
		public System.Data.Linq.Table<ZalneLix_CB_ProductType> ZalneLix_CB_ProductTypes
		{
			get
			{
				return this.GetTable<ZalneLix_CB_ProductType>();
			}
		}
		
		public System.Data.Linq.Table<ZalneLix_CB_Classification> ZalneLix_CB_Classifications
		{
			get
			{
				return this.GetTable<ZalneLix_CB_Classification>();
			}
		}
		
		public System.Data.Linq.Table<ZalneLix_CB_Article> ZalneLix_CB_Articles
		{
			get
			{
				return this.GetTable<ZalneLix_CB_Article>();
			}
		}
		
		public System.Data.Linq.Table<ZalneLix_CB_AuthorInfo> ZalneLix_CB_AuthorInfos
		{
			get
			{
				return this.GetTable<ZalneLix_CB_AuthorInfo>();
			}
		}
		
		public System.Data.Linq.Table<ZalneLix_CB_ShoppingCart> ZalneLix_CB_ShoppingCarts
		{
			get
			{
				return this.GetTable<ZalneLix_CB_ShoppingCart>();
			}
		}
		
		public System.Data.Linq.Table<ZalneLix_CB_Order> ZalneLix_CB_Orders
		{
			get
			{
				return this.GetTable<ZalneLix_CB_Order>();
			}
		}
		
		public System.Data.Linq.Table<ZalneLix_CB_ProductOption> ZalneLix_CB_ProductOptions
		{
			get
			{
				return this.GetTable<ZalneLix_CB_ProductOption>();
			}
		}
		
		public System.Data.Linq.Table<ZalneLix_CB_ProductDiscount> ZalneLix_CB_ProductDiscounts
		{
			get
			{
				return this.GetTable<ZalneLix_CB_ProductDiscount>();
			}
		}
		
		public System.Data.Linq.Table<ZalneLix_CB_ProductRole> ZalneLix_CB_ProductRoles
		{
			get
			{
				return this.GetTable<ZalneLix_CB_ProductRole>();
			}
		}
		
		public System.Data.Linq.Table<ZalneLix_CB_ProductOptionRole> ZalneLix_CB_ProductOptionRoles
		{
			get
			{
				return this.GetTable<ZalneLix_CB_ProductOptionRole>();
			}
		}
		
		public System.Data.Linq.Table<ZalneLix_CB_ProductsLMApplication> ZalneLix_CB_ProductsLMApplications
		{
			get
			{
				return this.GetTable<ZalneLix_CB_ProductsLMApplication>();
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ZalneLix_CB_CustomersUsers")]
	public partial class ZalneLix_CB_CustomersUser : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
 		private int _CustomerId;
		
		private int _UserId;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnCustomerIdChanging(int value);
		partial void OnCustomerIdChanged();
		partial void OnUserIdChanging(int value);
		partial void OnUserIdChanged();
		#endregion

		public ZalneLix_CB_CustomersUser()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CustomerId", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserId", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int UserId
		{
			get
			{
				return this._UserId;
			}
			set
			{
				if ((this._UserId != value))
				{
					this.OnUserIdChanging(value);
					this.SendPropertyChanging();
					this._UserId = value;
					this.SendPropertyChanged("UserId");
					this.OnUserIdChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ZalneLix_CB_OrderPayment")]
	public partial class ZalneLix_CB_OrderPayment : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _PaymentMethodId;
		
		private int _OrderId;
		
		private string _CreditCardName;
		
		private string _CreditCardNumber;
		
		private string _CreditCardExpireYear;
		
		private string _CreditCardExpireMonth;
		
		private string _CreditCardCVV2;
		
		private bool _IsCreditCardPayment;
		
		private bool _IsPayPalPayment;
		
		private bool _IsCashOnDeliveryPayment;		
		
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnPaymentMethodIdChanging(int value);
    partial void OnPaymentMethodIdChanged();
    partial void OnOrderIdChanging(int value);
    partial void OnOrderIdChanged();
    partial void OnCreditCardNameChanging(string value);
    partial void OnCreditCardNameChanged();
    partial void OnCreditCardNumberChanging(string value);
    partial void OnCreditCardNumberChanged();
    partial void OnCreditCardExpireYearChanging(string value);
    partial void OnCreditCardExpireYearChanged();
    partial void OnCreditCardExpireMonthChanging(string value);
    partial void OnCreditCardExpireMonthChanged();
    partial void OnCreditCardCVV2Changing(string value);
    partial void OnCreditCardCVV2Changed();
    partial void OnIsCreditCardPaymentChanging(bool value);
    partial void OnIsCreditCardPaymentChanged();
    partial void OnIsPayPalPaymentChanging(bool value);
    partial void OnIsPayPalPaymentChanged();
    partial void OnIsCashOnDeliveryPaymentChanging(bool value);
    partial void OnIsCashOnDeliveryPaymentChanged();
    #endregion

		public ZalneLix_CB_OrderPayment()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaymentMethodId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int PaymentMethodId
		{
			get
			{
				return this._PaymentMethodId;
			}
			set
			{
				if ((this._PaymentMethodId != value))
				{
					this.OnPaymentMethodIdChanging(value);
					this.SendPropertyChanging();
					this._PaymentMethodId = value;
					this.SendPropertyChanged("PaymentMethodId");
					this.OnPaymentMethodIdChanged();
				}
			}
		}
		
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
					this.OnOrderIdChanging(value);
					this.SendPropertyChanging();
					this._OrderId = value;
					this.SendPropertyChanged("OrderId");
					this.OnOrderIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreditCardName", DbType="NVarChar(20)")]
		public string CreditCardName
		{
			get
			{
				return this._CreditCardName;
			}
			set
			{
				if ((this._CreditCardName != value))
				{
					this.OnCreditCardNameChanging(value);
					this.SendPropertyChanging();
					this._CreditCardName = value;
					this.SendPropertyChanged("CreditCardName");
					this.OnCreditCardNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreditCardNumber", DbType="NVarChar(20)")]
		public string CreditCardNumber
		{
			get
			{
				return this._CreditCardNumber;
			}
			set
			{
				if ((this._CreditCardNumber != value))
				{
					this.OnCreditCardNumberChanging(value);
					this.SendPropertyChanging();
					this._CreditCardNumber = value;
					this.SendPropertyChanged("CreditCardNumber");
					this.OnCreditCardNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreditCardExpireYear", DbType="NVarChar(4)")]
		public string CreditCardExpireYear
		{
			get
			{
				return this._CreditCardExpireYear;
			}
			set
			{
				if ((this._CreditCardExpireYear != value))
				{
					this.OnCreditCardExpireYearChanging(value);
					this.SendPropertyChanging();
					this._CreditCardExpireYear = value;
					this.SendPropertyChanged("CreditCardExpireYear");
					this.OnCreditCardExpireYearChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreditCardExpireMonth", DbType="NVarChar(2)")]
		public string CreditCardExpireMonth
		{
			get
			{
				return this._CreditCardExpireMonth;
			}
			set
			{
				if ((this._CreditCardExpireMonth != value))
				{
					this.OnCreditCardExpireMonthChanging(value);
					this.SendPropertyChanging();
					this._CreditCardExpireMonth = value;
					this.SendPropertyChanged("CreditCardExpireMonth");
					this.OnCreditCardExpireMonthChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreditCardCVV2", DbType="NVarChar(10)")]
		public string CreditCardCVV2
		{
			get
			{
				return this._CreditCardCVV2;
			}
			set
			{
				if ((this._CreditCardCVV2 != value))
				{
					this.OnCreditCardCVV2Changing(value);
					this.SendPropertyChanging();
					this._CreditCardCVV2 = value;
					this.SendPropertyChanged("CreditCardCVV2");
					this.OnCreditCardCVV2Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsCreditCardPayment", DbType="Bit NOT NULL")]
		public bool IsCreditCardPayment
		{
			get
			{
				return this._IsCreditCardPayment;
			}
			set
			{
				if ((this._IsCreditCardPayment != value))
				{
					this.OnIsCreditCardPaymentChanging(value);
					this.SendPropertyChanging();
					this._IsCreditCardPayment = value;
					this.SendPropertyChanged("IsCreditCardPayment");
					this.OnIsCreditCardPaymentChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsPayPalPayment", DbType="Bit NOT NULL")]
		public bool IsPayPalPayment
		{
			get
			{
				return this._IsPayPalPayment;
			}
			set
			{
				if ((this._IsPayPalPayment != value))
				{
					this.OnIsPayPalPaymentChanging(value);
					this.SendPropertyChanging();
					this._IsPayPalPayment = value;
					this.SendPropertyChanged("IsPayPalPayment");
					this.OnIsPayPalPaymentChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsCashOnDeliveryPayment", DbType="Bit NOT NULL")]
		public bool IsCashOnDeliveryPayment
		{
			get
			{
				return this._IsCashOnDeliveryPayment;
			}
			set
			{
				if ((this._IsCashOnDeliveryPayment != value))
				{
					this.OnIsCashOnDeliveryPaymentChanging(value);
					this.SendPropertyChanging();
					this._IsCashOnDeliveryPayment = value;
					this.SendPropertyChanged("IsCashOnDeliveryPayment");
					this.OnIsCashOnDeliveryPaymentChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ZalneLix_CB_OrderStatus")]
	public partial class ZalneLix_CB_OrderStatus : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _StatusId;
		
		private string _StatusName;
		
		private int _Sequence;
		
		private string _StatusColor;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnStatusIdChanging(int value);
		partial void OnStatusIdChanged();
		partial void OnStatusNameChanging(string value);
		partial void OnStatusNameChanged();
		partial void OnSequenceChanging(int value);
		partial void OnSequenceChanged();
		partial void OnStatusColorChanging(string value);
		partial void OnStatusColorChanged();
		#endregion

		public ZalneLix_CB_OrderStatus()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatusId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int StatusId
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatusName", DbType="NVarChar(30) NOT NULL", CanBeNull=false)]
		public string StatusName
		{
			get
			{
				return this._StatusName;
			}
			set
			{
				if ((this._StatusName != value))
				{
					this.OnStatusNameChanging(value);
					this.SendPropertyChanging();
					this._StatusName = value;
					this.SendPropertyChanged("StatusName");
					this.OnStatusNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Sequence", DbType="Int NOT NULL")]
		public int Sequence
		{
			get
			{
				return this._Sequence;
			}
			set
			{
				if ((this._Sequence != value))
				{
					this.OnSequenceChanging(value);
					this.SendPropertyChanging();
					this._Sequence = value;
					this.SendPropertyChanged("Sequence");
					this.OnSequenceChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatusColor", DbType="NVarChar(20) NULL")]
		public string StatusColor
		{
			get
			{
				return this._StatusColor;
			}
			set
			{
				if ((this._StatusColor != value))
				{
					this.OnStatusColorChanging(value);
					this.SendPropertyChanging();
					this._StatusColor = value;
					this.SendPropertyChanged("StatusColor");
					this.OnStatusColorChanged();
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

    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.ZalneLix_CB_ShippingMethods")]
    public partial class ZalneLix_CB_ShippingMethod : INotifyPropertyChanging, INotifyPropertyChanged
    {

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _ShippingMethodId;

        private string _ShippingMethodName;

        private string _ShippingMethodDescription;

        private decimal _Price;

        #region Extensibility Method Definitions
        partial void OnCreated();
        partial void OnShippingMethodIdChanging(int value);
        partial void OnShippingMethodIdChanged();
        partial void OnShippingMethodNameChanging(string value);
        partial void OnShippingMethodNameChanged();
        partial void OnShippingMethodDescriptionChanging(string value);
        partial void OnShippingMethodDescriptionChanged();
        partial void OnPriceChanging(decimal value);
        partial void OnPriceChanged();
        #endregion

        public ZalneLix_CB_ShippingMethod()
        {
            OnCreated();
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ShippingMethodId", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int ShippingMethodId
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ShippingMethodName", DbType = "NVarChar(30) NOT NULL", CanBeNull = false)]
        public string ShippingMethodName
        {
            get
            {
                return this._ShippingMethodName;
            }
            set
            {
                if ((this._ShippingMethodName != value))
                {
                    this.OnShippingMethodNameChanging(value);
                    this.SendPropertyChanging();
                    this._ShippingMethodName = value;
                    this.SendPropertyChanged("ShippingMethodName");
                    this.OnShippingMethodNameChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ShippingMethodDescription", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string ShippingMethodDescription
        {
            get
            {
                return this._ShippingMethodDescription;
            }
            set
            {
                if ((this._ShippingMethodDescription != value))
                {
                    this.OnShippingMethodDescriptionChanging(value);
                    this.SendPropertyChanging();
                    this._ShippingMethodDescription = value;
                    this.SendPropertyChanged("ShippingMethodDescription");
                    this.OnShippingMethodDescriptionChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Price", DbType = "Money NOT NULL")]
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
