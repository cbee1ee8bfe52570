/*
 * Holds one tax record as plain get/set properties over private fields, with no logic or
 * validation, so any value a caller sets is kept exactly as given. It is shaped for XmlSerializer:
 * most properties are written as XML attributes, while DueDate and LastPayDate are elements
 * because the serializer cannot write nullable types as attributes. Money-like values are split
 * between double (Amount, Total) and decimal (the rest), and several values such as NilaiTahunan,
 * Kadar, TaksiranTahunan and Tempoh are held as text, so arithmetic across them needs explicit
 * casts or parsing.
 */
using System;
using System.Xml.Serialization;
using System.Web;

namespace PRIROVEL.ValriLix.Domain
{
    public class Tax
    {
        #region Variables

        /// <summary>
        /// Plain int, so a record whose id was never assigned has TaxId 0; nothing in this class
        /// sets it.
        /// </summary>
        private int m_taxId;

        private string m_title;
     
        private string m_userId;

        private string m_accountNo;

        private string m_oldAccountNo;

        /// <summary>
        /// double, unlike the decimal values below; combining it with them needs an explicit cast,
        /// e.g. (decimal)Amount + Balance.
        /// </summary>
        private double m_amount;

        /// <summary>
        /// Nullable so a missing date stays null instead of falling back to DateTime.MinValue.
        /// </summary>
        private DateTime? m_dueDate;

        /// <summary>
        /// Non-nullable: if never set it holds DateTime.MinValue and is still serialized.
        /// </summary>
        private DateTime m_createdDate;

        private string m_propertyId;

        private string m_ownerName;

        private string m_icNo;

        private string m_propertyNo;

        private string m_propertyAddress1;

        private string m_propertyAddress2;

        private string m_propertyAddress3;

        private string m_postcode;

        private string m_postcodeDescription;

        private string m_transaction;

        private DateTime? m_lastPayDate;

        private string m_telephoneNo1;

        private string m_telephoneNo2;

        /// <summary>
        /// double like m_amount; no code here keeps it equal to any sum of the other fields.
        /// </summary>
        private double m_total;

        private DateTime m_billDate;

        /// <summary>
        /// The decimal values are independent; nothing in the class derives one from another, so
        /// JumlahKeseluruhan is not recomputed when CukaiSemasa or CajLewat changes.
        /// </summary>
        private decimal m_roundupAmount;

        private decimal m_amaun;

        private decimal m_balance;

        private string m_tarikhAkhirBayar;

        private decimal m_bakiDahulu;

        private decimal m_tunggakanSemasa;

        private decimal m_cukaiSemasa;

        private decimal m_cajLewat;

        private decimal m_waran;

        private decimal m_cajLainLain;

        private decimal m_bayaranLebih;

        private decimal m_jumlahKeseluruhan;

        /// <summary>
        /// These values are strings, so something like "12.5" is kept as text and must be parsed
        /// before it can take part in arithmetic.
        /// </summary>
        private string m_nilaiTahunan;

        private string m_kadar;

        private string m_taksiranTahunan;

        private string m_tempoh;

        #endregion

        #region Properties

        /// <summary>
        /// Written as an XML attribute; a null string makes XmlSerializer omit the attribute rather
        /// than write an empty one.
        /// </summary>
        [XmlAttribute]
        public string Tempoh
        {
            get { return m_tempoh; }
            set { m_tempoh = value; }
        }

        /// <summary>
        /// XmlSerializer writes decimals with invariant culture, so 1234.5 appears as "1234.5"
        /// whatever the server's locale.
        /// </summary>
        [XmlAttribute]
        public decimal Balance
        {
            get { return m_balance; }
            set { m_balance = value; }
        }

        [XmlAttribute]
        public decimal Amaun
        {
            get { return m_amaun; }
            set { m_amaun = value; }
        }

        [XmlAttribute]
        public decimal RoundupAmount
        {
            get { return m_roundupAmount; }
            set { m_roundupAmount = value; }
        }

        [XmlAttribute]
        public decimal JumlahKeseluruhan
        {
            get { return m_jumlahKeseluruhan; }
            set { m_jumlahKeseluruhan = value; }
        }

        [XmlAttribute]
        public decimal BayaranLebih
        {
            get { return m_bayaranLebih; }
            set { m_bayaranLebih = value; }
        }

        [XmlAttribute]
        public decimal CajLainLain
        {
            get { return m_cajLainLain; }
            set { m_cajLainLain = value; }
        }

        [XmlAttribute]
        public decimal Waran
        {
            get { return m_waran; }
            set { m_waran = value; }
        }

        [XmlAttribute]
        public decimal CajLewat
        {
            get { return m_cajLewat; }
            set { m_cajLewat = value; }
        }

        [XmlAttribute]
        public decimal CukaiSemasa
        {
            get { return m_cukaiSemasa; }
            set { m_cukaiSemasa = value; }
        }

        [XmlAttribute]
        public decimal TunggakanSemasa
        {
            get { return m_tunggakanSemasa; }
            set { m_tunggakanSemasa = value; }
        }

        [XmlAttribute]
        public decimal BakiDahulu
        {
            get { return m_bakiDahulu; }
            set { m_bakiDahulu = value; }
        }

        [XmlAttribute]
        public string TaksiranTahunan
        {
            get { return m_taksiranTahunan; }
            set { m_taksiranTahunan = value; }
        }

        [XmlAttribute]
        public string Kadar
        {
            get { return m_kadar; }
            set { m_kadar = value; }
        }

        [XmlAttribute]
        public string NilaiTahunan
        {
            get { return m_nilaiTahunan; }
            set { m_nilaiTahunan = value; }
        }

        /// <summary>
        /// Serialized as an attribute; a record whose id was never set writes TaxId="0".
        /// </summary>
        [XmlAttribute]
        public int TaxId
        {
            get { return m_taxId; }
            set { m_taxId = value; }
        }

        [XmlAttribute]
        public string Title
        {
            get { return m_title; }
            set { m_title = value; }
        }

        [XmlAttribute]
        public string UserId
        {
            get { return m_userId; }
            set { m_userId = value; }
        }

        [XmlAttribute]
        public string AccountNo
        {
            get { return m_accountNo; }
            set { m_accountNo = value; }
        }

        [XmlAttribute]
        public string OldAccountNo
        {
            get { return m_oldAccountNo; }
            set { m_oldAccountNo = value; }
        }

        /// <summary>
        /// double, so values such as 0.1 are binary approximations and may not compare equal to the
        /// same figure held in a decimal property.
        /// </summary>
        [XmlAttribute]
        public double Amount
        {
            get { return m_amount; }
            set { m_amount = value; }
        }

        /// <summary>
        /// Element rather than attribute because XmlSerializer cannot map Nullable&lt;DateTime&gt;
        /// to an attribute; with IsNullable a null value is written as an empty element marked
        /// xsi:nil="true".
        /// </summary>
        [XmlElement(IsNullable = true)]
        public DateTime? DueDate
        {
            get { return m_dueDate; }
            set { m_dueDate = value; }
        }

        /// <summary>
        /// Always emitted since DateTime is a value type; an unset value appears as
        /// DateTime.MinValue.
        /// </summary>
        [XmlAttribute]
        public DateTime CreatedDate
        {
            get { return m_createdDate; }
            set { m_createdDate = value; }
        }

        [XmlAttribute]
        public string PropertyId
        {
            get { return m_propertyId; }
            set { m_propertyId = value; }
        }

        [XmlAttribute]
        public string OwnerName
        {
            get { return m_ownerName; }
            set { m_ownerName = value; }
        }

        [XmlAttribute]
        public string IcNo
        {
            get { return m_icNo; }
            set { m_icNo = value; }
        }

        [XmlAttribute]
        public string PropertyNo
        {
            get { return m_propertyNo; }
            set { m_propertyNo = value; }
        }

        /// <summary>
        /// Address is split over three free-text lines; any of them may be null and is then left
        /// out of the XML.
        /// </summary>
        [XmlAttribute]
        public string PropertyAddress1
        {
            get { return m_propertyAddress1; }
            set { m_propertyAddress1 = value; }
        }

        [XmlAttribute]
        public string PropertyAddress2
        {
            get { return m_propertyAddress2; }
            set { m_propertyAddress2 = value; }
        }

        [XmlAttribute]
        public string PropertyAddress3
        {
            get { return m_propertyAddress3; }
            set { m_propertyAddress3 = value; }
        }

        /// <summary>
        /// As a string, a postcode with leading zeros such as "01000" keeps them, which a numeric
        /// type would drop.
        /// </summary>
        [XmlAttribute]
        public string Postcode
        {
            get { return m_postcode; }
            set { m_postcode = value; }
        }

        [XmlAttribute]
        public string PostcodeDescription
        {
            get { return m_postcodeDescription; }
            set { m_postcodeDescription = value; }
        }

        [XmlAttribute]
        public string Transaction
        {
            get { return m_transaction; }
            set { m_transaction = value; }
        }

        /// <summary>
        /// Same nullable-element handling as DueDate: null becomes an xsi:nil element instead of a
        /// missing attribute.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public DateTime? LastPayDate
        {
            get { return m_lastPayDate; }
            set { m_lastPayDate = value; }
        }

        [XmlAttribute]
        public string TelephoneNo1
        {
            get { return m_telephoneNo1; }
            set { m_telephoneNo1 = value; }
        }

        [XmlAttribute]
        public string TelephoneNo2
        {
            get { return m_telephoneNo2; }
            set { m_telephoneNo2 = value; }
        }

        /// <summary>
        /// Total is double while JumlahKeseluruhan is decimal; they are separate fields and nothing
        /// here keeps them in step.
        /// </summary>
        [XmlAttribute]
        public double Total
        {
            get { return m_total; }
            set { m_total = value; }
        }

        /// <summary>
        /// Non-nullable like CreatedDate, so a record without a bill date still serializes
        /// DateTime.MinValue.
        /// </summary>
        [XmlAttribute]
        public DateTime BillDate
        {
            get { return m_billDate; }
            set { m_billDate = value; }
        }

        #endregion

    }//eof:TaxClass
}
