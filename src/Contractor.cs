/*
 * Carries one contractor record with its invoice, payment and document details, every value a
 * string, including the date-like and count-like ones. Each public property wraps a private field
 * hidden from the debugger's variable view, and DebuggerHidden on the accessors makes the debugger
 * step over them. XmlAttribute makes XmlSerializer write every property as an attribute named
 * exactly like the property, so renaming a property changes the XML it reads and writes.
 * DataMember marks the same properties for data contract serialization. No member checks or
 * converts its value, so any text, empty string or null is accepted.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Diagnostics;

namespace PRIROVEL.ValriLix.Domain
{
    public class Contractor
    {
        #region Declaration

        /// <summary>
        /// Hidden from the debugger's variable view; the matching public properties remain the way
        /// to inspect values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_idPembekal;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_inboisNo;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_nama;

        /// <summary>
        /// The four address fields are independent strings; nothing here joins them into one
        /// address or orders them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_address;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_address1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_address2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_address3;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_statusBayaran;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_inboisTerima;

        /// <summary>
        /// Held as text, so a date in any format, or none, is accepted as is.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_dateCek;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_description;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_noDokumen;

        /// <summary>
        /// A string like every other field, so arithmetic needs parsing wherever the value is used.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_bil;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_keterangan;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_keterangan1;
        #endregion


        /// <summary>
        /// XmlSerializer leaves a null attribute out of the output, so an unset property is absent
        /// from the XML rather than written as empty.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public String IDPembekal
        {
            get { return m_idPembekal; }
            set { m_idPembekal = value; }
        }
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public String InboisNo
        {
            get { return m_inboisNo; }
            set { m_inboisNo = value; }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public String Nama
        {
            get { return m_nama; }
            set { m_nama = value; }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public String Address
        {
            get { return m_address; }
            set { m_address = value; }
        }
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public String Address1
        {
            get { return m_address1; }
            set { m_address1 = value; }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public String Address2
        {
            get { return m_address2; }
            set { m_address2 = value; }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public String Address3
        {
            get { return m_address3; }
            set { m_address3 = value; }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public String StatusBayaran
        {
            get { return m_statusBayaran; }
            set { m_statusBayaran = value; }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public String InboisTerima
        {
            get { return m_inboisTerima; }
            set { m_inboisTerima = value; }
        }

        /// <summary>
        /// The attribute name DateCek is fixed by the property name, so existing XML documents
        /// depend on it staying the same.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public String DateCek
        {
            get { return m_dateCek; }
            set { m_dateCek = value; }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public String Description
        {
            get { return m_description; }
            set { m_description = value; }
        }
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public String NoDokumen
        {
            get { return m_noDokumen; }
            set { m_noDokumen = value; }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public String Bil
        {
            get { return m_bil; }
            set { m_bil = value; }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public String Keterangan
        {
            get { return m_keterangan; }
            set { m_keterangan = value; }
        }
        /// <summary>
        /// Keterangan and Keterangan1 are separate values; neither is built from the other.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public String Keterangan1
        {
            get { return m_keterangan1; }
            set { m_keterangan1 = value; }
        }
    }
}
