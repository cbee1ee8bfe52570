/*
 * Holds one fine record as a plain data class. Each public property reads and writes a private
 * backing field with no checks or conversion. The System.Xml.Serialization attributes set how
 * XmlSerializer shapes the record, using the implicit public parameterless constructor. The
 * System.Diagnostics attributes keep the backing fields out of the debugger's variable windows, so
 * each value shows once, under its property. No member depends on another, so properties may be
 * set in any order.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics;

namespace PRIROVEL.ValriLix.Domain
{
    /// <summary>
    /// Fine record. Every public property is serialized as an XML attribute, not as a child
    /// element, except the nullable ExpireDate, which an attribute cannot hold.
    /// </summary>
    public class Kompaun
    {
        #region Mentor Primatives

        /// <summary>
        /// XmlSerializer needs both the public getter and the setter to round-trip the value. An
        /// int attribute is written even when it is 0, because a value type has no absent state
        /// here.
        /// </summary>
        [XmlAttribute, DebuggerHidden]
        public int KompaunId
        {
            get { return m_kompaunId;}
            set{ m_kompaunId = value;}
        }
        /// <summary>
        /// DebuggerBrowsable Never applies only to this field. The value stays visible through
        /// KompaunId.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_kompaunId;

        /// <summary>
        /// A null string produces no attribute in the XML. Reading such XML back leaves the
        /// property null.
        /// </summary>
        [XmlAttribute, DebuggerHidden]
        public string KompaunNo
        {
            get { return m_kompaunNo; }
            set { m_kompaunNo = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_kompaunNo;

        [XmlAttribute, DebuggerHidden]
        public string KompaunType
        {
            get { return m_kompaunType; }
            set { m_kompaunType = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_kompaunType;

        [XmlAttribute, DebuggerHidden]
        public string Location
        {
            get { return m_location; }
            set { m_location = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_location;

        /// <summary>
        /// The only nullable date on the record, so it is written as an element. KompaunDate and
        /// CreatedDate hold DateTime.MinValue when they are never set.
        /// </summary>
        [XmlElement(IsNullable = true), DebuggerHidden]
        public Nullable<DateTime> ExpireDate
        {
            get { return m_expireDate; }
            set { m_expireDate = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<DateTime> m_expireDate;

        /// <summary>
        /// DateTime attributes are written in xs:dateTime form. An unset value is written as
        /// DateTime.MinValue rather than left out.
        /// </summary>
        [XmlAttribute, DebuggerHidden]
        public DateTime KompaunDate
        {
            get { return m_kompaunDate; }
            set { m_kompaunDate = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime m_kompaunDate;

        [XmlAttribute, DebuggerHidden]
        public string KompaunBy
        {
            get { return m_kompaunBy; }
            set { m_kompaunBy = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_kompaunBy;

        [XmlAttribute, DebuggerHidden]
        public string UserId
        {
            get { return m_userId; }
            set { m_userId = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_userId;

        [XmlAttribute, DebuggerHidden]
        public DateTime CreatedDate
        {
            get { return m_createdDate; }
            set { m_createdDate = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime m_createdDate;

        [XmlAttribute, DebuggerHidden]
        public string IcNo
        {
            get { return m_icNo; }
            set { m_icNo = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_icNo;

        /// <summary>
        /// Kompaun_No has its own backing field and no tie in code to KompaunNo. Setting one leaves
        /// the other unchanged.
        /// </summary>
        [XmlAttribute, DebuggerHidden]
        public string Kompaun_No
        {
            get { return m_kompaun_no; }
            set { m_kompaun_no = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_kompaun_no;

        [XmlAttribute, DebuggerHidden]
        public string Nama
        {
            get { return m_nama; }
            set { m_nama = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_nama;

        [XmlAttribute, DebuggerHidden]
        public string Address1
        {
            get { return m_address1; }
            set { m_address1 = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_address1;

        [XmlAttribute, DebuggerHidden]
        public string Address2
        {
            get { return m_address2; }
            set { m_address2 = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_address2;

        [XmlAttribute, DebuggerHidden]
        public string Address3
        {
            get { return m_address3; }
            set { m_address3 = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_address3;

        [XmlAttribute, DebuggerHidden]
        public string Poskod
        {
            get { return m_poskod; }
            set { m_poskod = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_poskod;

        [XmlAttribute, DebuggerHidden]
        public string Remark1
        {
            get { return m_remark1; }
            set { m_remark1 = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_remark1;

        /// <summary>
        /// Tkh_Tran and Masa are stored as plain strings. Nothing here parses or checks their
        /// contents.
        /// </summary>
        [XmlAttribute, DebuggerHidden]
        public string Tkh_Tran
        {
            get { return m_tkh_tran; }
            set { m_tkh_tran = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_tkh_tran;

        [XmlAttribute, DebuggerHidden]
        public string Masa
        {
            get { return m_masa; }
            set { m_masa = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_masa;

        [XmlAttribute, DebuggerHidden]
        public string Tempat_Kesalahan1
        {
            get { return m_tempat_kesalahan1; }
            set { m_tempat_kesalahan1 = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_tempat_kesalahan1;

        [XmlAttribute, DebuggerHidden]
        public string Tempat_Kesalahan2
        {
            get { return m_tempat_kesalahan2; }
            set { m_tempat_kesalahan2 = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_tempat_kesalahan2;

        /// <summary>
        /// Amount is a single-precision float and keeps about seven significant decimal digits, so
        /// larger amounts lose their fractional part. For example, 12345678.90 is stored as
        /// 12345679.
        /// </summary>
        [XmlAttribute, DebuggerHidden]
        public float Amount
        {
            get { return m_amount; }
            set { m_amount = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private float m_amount;

        /// <summary>
        /// Pay_Status and Status are separate free-text fields. Nothing here links one to the other
        /// or limits their values.
        /// </summary>
        [XmlAttribute, DebuggerHidden]
        public string Pay_Status
        {
            get { return m_pay_status; }
            set { m_pay_status = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_pay_status;

        [XmlAttribute, DebuggerHidden]
        public string Remark
        {
            get { return m_remark; }
            set { m_remark = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_remark;

        [XmlAttribute, DebuggerHidden]
        public string Status
        {
            get { return m_status; }
            set { m_status = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_status;
       

        #endregion
    }
}
