/*
 * Plain holder for a customer's contact and postal address, identified by AddressID and tied to
 * its owner by CustomerID; nothing here checks or requires any property, and all text fields are
 * strings.
 */
namespace ZalneLix.CB.Store.Utilities
{
	public class StoreAddress
	{
        public int AddressID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }

        public string PhoneNumber { get; set; }
        public string Email { get; set; }
        public string FaxNumber { get; set; }

        public string Company { get; set; }

        public string Address1 { get; set; }
        public string Address2 { get; set; }

        public string City { get; set; }
        public string ZipPostalCode { get; set; }
        public string Country { get; set; }
        public string StateProvince { get; set; }

        public int CustomerID { get; set; }
              
    
	}
}
