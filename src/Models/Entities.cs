/*
 * Plain classes for the rows of user accounts, public and business profiles, advertisements and a
 * two-level category tree. Each profile refers to an account through User_ID and also carries its
 * own username, password and Roll. Business profiles add organisation and payment fields. Dates
 * are stored as strings, so nothing here checks their format.
 */
namespace CAS.Models
{
    public class User
    {
        /// <summary>
        /// Entity Framework treats a property named Id as the key by convention; every class in
        /// this file relies on that.
        /// </summary>
        public int Id { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Roll { get; set; }
    }

    public class Public_Profile
    {
        public int Id { get; set; }
        /// <summary>
        /// No navigation property or foreign-key attribute is declared, so the link to User.Id is
        /// not enforced by the model.
        /// </summary>
        public int User_ID { get; set; }
        public string Username { get; set; }
        public string FName { get; set; }
        public string LName { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string Membership { get; set; }
        public string CreationDate { get; set; }
        public string Address { get; set; }
        public string Country { get; set; }
        public string PostalCode { get; set; }
        public string Contact { get; set; }
        public string Roll { get; set; }
    }

    public class Business_Profile
    {
        public int Id { get; set; }
        public int User_ID { get; set; }
        public string Username { get; set; }
        public string FName { get; set; }
        public string LName { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string Membership { get; set; }
        public string CreationDate { get; set; }
        public string Address { get; set; }
        public string Country { get; set; }
        public string PostalCode { get; set; }
        public string Contact { get; set; }
        public string Roll { get; set; }
        public string Org_Name { get; set; }
        public string PaymentMethod { get; set; }
        public string AccountNo { get; set; }
        public string AccountHolder { get; set; }
        public string CardNo { get; set; }
        public string NameOnCard { get; set; }
        public string ExpirationDate { get; set; }
    }

    public class Advertisement
    {
        public int Id { get; set; }
    }

    public class Parent_Category
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class Sub_Category
    {
        public int Id { get; set; }
        public string SubName { get; set; }
        /// <summary>
        /// This refers to Parent_Category.Id only by value; nothing prevents a sub-category from
        /// pointing at a parent that does not exist.
        /// </summary>
        public int Parent_Category_ID { get; set; }
    }
}
