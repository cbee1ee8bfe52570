/*
 * Holds a flat set of text values, decimal amounts and one DateTime, each behind a property that
 * only reads or writes its own private field, with no validation or computed values. Every
 * property carries XmlAttribute, so XmlSerializer writes the object as one element whose
 * attributes are named after the properties; each also has DataMember and DebuggerHidden. Every
 * backing field is marked DebuggerBrowsable Never, so debugger variable views show the properties
 * instead. Whatever a caller sets, or deserialisation reads, is returned unchanged.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Diagnostics;

namespace PRIROVEL.ValriLix.Domain
{
    public class TaxInformation
    {
        /// <summary>
        /// DebuggerBrowsable Never on each backing field keeps it out of the debugger's variable
        /// views; the values stay visible through the public properties, which are not hidden from
        /// those views.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_noAkaun;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_noAUID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_noAkaunLama;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_noBill;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_namaPemilik;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_alamat1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_alamat2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_alamat3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_bandar;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_negeri;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_poskod;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_tempoh;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_alamatHarta1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_alamatHarta2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_alamatHarta3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_alamatHartaBandar;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_alamatHartaNegeri;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_alamatHartaPoskod;
        /// <summary>
        /// Backs the property NoLot; the serialised attribute name comes from the property, so it
        /// appears as NoLot rather than lotNo.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_lotNo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_noHakMilik;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_jenisPegangan;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_mukim;
        /// <summary>
        /// Decimal fields start at 0, their default anyway; because XmlSerializer always writes
        /// value-type attributes, an amount that was never set still appears in the XML as 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private decimal m_nilaiTahunan = 0;
        /// <summary>
        /// Kept as text although the neighbouring amounts are decimal; nothing here parses it or
        /// checks its format.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_kadar;
        /// <summary>
        /// Also text, so its content is written and read back exactly as assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_taksiranTahunan;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_catatan;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private decimal m_bakiDahulu = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private decimal m_tunggakanSemasa = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private decimal m_cukaiSemasa = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private decimal m_cajLewat = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private decimal m_waran = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private decimal m_cajLainLain = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private decimal m_bayaranLebih = 0;
        /// <summary>
        /// Holds only what a caller assigns; no member sums the other amount fields into it, so it
        /// does not change when they do.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private decimal m_jumlahKeseluruhan = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_noKadPengenalan;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_alamatHartaPoskodDeskripsi;
        /// <summary>
        /// Starts at DateTime.MinValue, the same as the default, so an unset value is serialised as
        /// the minimum date rather than left out.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private DateTime m_tarikhBil = System.DateTime.MinValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private decimal m_roundupAmount = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private decimal m_amaun = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private decimal m_balance = 0;
        /// <summary>
        /// A string, unlike the DateTime in m_tarikhBil, so no date conversion or culture
        /// formatting is applied to it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_tarikhAkhirBayar;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private string m_tajuk;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private decimal m_nilaiTaksiran = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private decimal m_cukaiSetahun = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private decimal m_cukaiSetahunLama = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private decimal m_cukaiCapping = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private decimal m_pengurangan = 0;

        /// <summary>
        /// XmlAttribute without a name makes the property serialise as an attribute named
        /// Pengurangan; DataMember marks it as a data member; DebuggerHidden makes the debugger
        /// step over the accessors and ignore breakpoints inside them. Every property below carries
        /// the same three attributes.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public decimal Pengurangan
        {
          get
          {
            return this.m_pengurangan;
          }
          set
          {
            this.m_pengurangan = value;
          }
        }

        /// <summary>
        /// XmlSerializer writes decimals in invariant format and keeps their scale, so 150.50m is
        /// written as 150.50 and read back as the same value.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public decimal CukaiCapping
        {
          get
          {
            return this.m_cukaiCapping;
          }
          set
          {
            this.m_cukaiCapping = value;
          }
        }

        /// <summary>
        /// Held alongside CukaiSetahun; the class neither compares nor copies between the two.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public decimal CukaiSetahunLama
        {
          get
          {
            return this.m_cukaiSetahunLama;
          }
          set
          {
            this.m_cukaiSetahunLama = value;
          }
        }

        /// <summary>
        /// Independent of CukaiSetahunLama and CukaiCapping, so setting one never changes another.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public decimal CukaiSetahun
        {
          get
          {
            return this.m_cukaiSetahun;
          }
          set
          {
            this.m_cukaiSetahun = value;
          }
        }

        /// <summary>
        /// A field separate from NilaiTahunan; setting one leaves the other at its previous value,
        /// or 0 if it was never assigned.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public decimal NilaiTaksiran
        {
          get
          {
            return this.m_nilaiTaksiran;
          }
          set
          {
            this.m_nilaiTaksiran = value;
          }
        }

        /// <summary>
        /// A null string is left out of the XML, and deserialising XML that lacks this attribute
        /// leaves it null; an empty string is written as an empty attribute.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string Tajuk
        {
          get
          {
            return this.m_tajuk;
          }
          set
          {
            this.m_tajuk = value;
          }
        }

        /// <summary>
        /// Passed through as text; deserialisation assigns the attribute's characters unchanged.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string TarikhAkhirBayar
        {
          get
          {
            return this.m_tarikhAkhirBayar;
          }
          set
          {
            this.m_tarikhAkhirBayar = value;
          }
        }

        /// <summary>
        /// The setter accepts any decimal, including negative values; no range is enforced here.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public decimal Balance
        {
          get
          {
            return this.m_balance;
          }
          set
          {
            this.m_balance = value;
          }
        }

        /// <summary>
        /// Amaun, Balance and RoundupAmount are each stored on their own, and none is derived from
        /// the others.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public decimal Amaun
        {
          get
          {
            return this.m_amaun;
          }
          set
          {
            this.m_amaun = value;
          }
        }

        /// <summary>
        /// Stored as given; this class performs no rounding.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public decimal RoundupAmount
        {
          get
          {
            return this.m_roundupAmount;
          }
          set
          {
            this.m_roundupAmount = value;
          }
        }

        /// <summary>
        /// A DateTime attribute is written in xs:dateTime form, and the setter does not adjust the
        /// value's Kind.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public DateTime TarikhBil
        {
          get
          {
            return this.m_tarikhBil;
          }
          set
          {
            this.m_tarikhBil = value;
          }
        }

        /// <summary>
        /// Stored separately from AlamatHartaPoskod; neither setter fills in the other.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string AlamatHartaPoskodDeskripsi
        {
          get
          {
            return this.m_alamatHartaPoskodDeskripsi;
          }
          set
          {
            this.m_alamatHartaPoskodDeskripsi = value;
          }
        }

        /// <summary>
        /// Kept exactly as assigned, with no format or length check.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string NoKadPengenalan
        {
          get
          {
            return this.m_noKadPengenalan;
          }
          set
          {
            this.m_noKadPengenalan = value;
          }
        }

        /// <summary>
        /// Reading it returns the stored value, not a sum: after setting CukaiSemasa to 100 and
        /// CajLewat to 10 with nothing else assigned, it still reads 0.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public decimal JumlahKeseluruhan
        {
          get
          {
            return this.m_jumlahKeseluruhan;
          }
          set
          {
            this.m_jumlahKeseluruhan = value;
          }
        }

        /// <summary>
        /// Stored as given; nothing here adds it to or subtracts it from JumlahKeseluruhan.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public decimal BayaranLebih
        {
          get
          {
            return this.m_bayaranLebih;
          }
          set
          {
            this.m_bayaranLebih = value;
          }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public decimal CajLainLain
        {
          get
          {
            return this.m_cajLainLain;
          }
          set
          {
            this.m_cajLainLain = value;
          }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public decimal Waran
        {
          get
          {
            return this.m_waran;
          }
          set
          {
            this.m_waran = value;
          }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public decimal CajLewat
        {
          get
          {
            return this.m_cajLewat;
          }
          set
          {
            this.m_cajLewat = value;
          }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public decimal CukaiSemasa
        {
          get
          {
            return this.m_cukaiSemasa;
          }
          set
          {
            this.m_cukaiSemasa = value;
          }
        }

        /// <summary>
        /// Like the other charge amounts, a plain decimal with no lower bound: a value such as
        /// -25.00 is stored and serialised as given.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public decimal TunggakanSemasa
        {
          get
          {
            return this.m_tunggakanSemasa;
          }
          set
          {
            this.m_tunggakanSemasa = value;
          }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public decimal BakiDahulu
        {
          get
          {
            return this.m_bakiDahulu;
          }
          set
          {
            this.m_bakiDahulu = value;
          }
        }

        /// <summary>
        /// Free text; the serializer escapes attribute values, so characters such as quotes or
        /// ampersands survive a round trip.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string Catatan
        {
          get
          {
            return this.m_catatan;
          }
          set
          {
            this.m_catatan = value;
          }
        }

        /// <summary>
        /// A string property, so the XML carries whatever text was assigned, with no numeric
        /// formatting.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string TaksiranTahunan
        {
          get
          {
            return this.m_taksiranTahunan;
          }
          set
          {
            this.m_taksiranTahunan = value;
          }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string Kadar
        {
          get
          {
            return this.m_kadar;
          }
          set
          {
            this.m_kadar = value;
          }
        }

        /// <summary>
        /// A decimal kept next to the text properties Kadar and TaksiranTahunan; none of the three
        /// is derived from another.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public decimal NilaiTahunan
        {
          get
          {
            return this.m_nilaiTahunan;
          }
          set
          {
            this.m_nilaiTahunan = value;
          }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string Mukim
        {
          get
          {
            return this.m_mukim;
          }
          set
          {
            this.m_mukim = value;
          }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string JenisPegangan
        {
          get
          {
            return this.m_jenisPegangan;
          }
          set
          {
            this.m_jenisPegangan = value;
          }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string NoHakMilik
        {
          get
          {
            return this.m_noHakMilik;
          }
          set
          {
            this.m_noHakMilik = value;
          }
        }

        /// <summary>
        /// The property and attribute name NoLot differs from the backing field m_lotNo; renaming
        /// the property changes the XML attribute name, while renaming the field does not.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string NoLot
        {
          get
          {
            return this.m_lotNo;
          }
          set
          {
            this.m_lotNo = value;
          }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string AlamatHartaPoskod
        {
          get
          {
            return this.m_alamatHartaPoskod;
          }
          set
          {
            this.m_alamatHartaPoskod = value;
          }
        }

        /// <summary>
        /// The order of the attributes on a property varies in this class but has no effect on
        /// serialisation or debugging.
        /// </summary>
        [DebuggerHidden]
        [DataMember]
        [XmlAttribute]
        public string AlamatHartaNegeri
        {
          get
          {
            return this.m_alamatHartaNegeri;
          }
          set
          {
            this.m_alamatHartaNegeri = value;
          }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string AlamatHartaBandar
        {
          get
          {
            return this.m_alamatHartaBandar;
          }
          set
          {
            this.m_alamatHartaBandar = value;
          }
        }

        [DataMember]
        [DebuggerHidden]
        [XmlAttribute]
        public string AlamatHarta3
        {
          get
          {
            return this.m_alamatHarta3;
          }
          set
          {
            this.m_alamatHarta3 = value;
          }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string AlamatHarta2
        {
          get
          {
            return this.m_alamatHarta2;
          }
          set
          {
            this.m_alamatHarta2 = value;
          }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string AlamatHarta1
        {
          get
          {
            return this.m_alamatHarta1;
          }
          set
          {
            this.m_alamatHarta1 = value;
          }
        }

        /// <summary>
        /// Text, not a number or date; no parsing is done.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string Tempoh
        {
          get
          {
            return this.m_tempoh;
          }
          set
          {
            this.m_tempoh = value;
          }
        }

        /// <summary>
        /// Kept as text, so a value with a leading zero keeps it.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string Poskod
        {
          get
          {
            return this.m_poskod;
          }
          set
          {
            this.m_poskod = value;
          }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string Negeri
        {
          get
          {
            return this.m_negeri;
          }
          set
          {
            this.m_negeri = value;
          }
        }

        [XmlAttribute]
        [DataMember]
        [DebuggerHidden]
        public string Bandar
        {
          get
          {
            return this.m_bandar;
          }
          set
          {
            this.m_bandar = value;
          }
        }

        [XmlAttribute]
        [DataMember]
        [DebuggerHidden]
        public string Alamat3
        {
          get
          {
            return this.m_alamat3;
          }
          set
          {
            this.m_alamat3 = value;
          }
        }

        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string Alamat2
        {
          get
          {
            return this.m_alamat2;
          }
          set
          {
            this.m_alamat2 = value;
          }
        }

        /// <summary>
        /// Each Alamat line is a separate attribute; the class neither joins nor reorders them.
        /// </summary>
        [XmlAttribute]
        [DataMember]
        [DebuggerHidden]
        public string Alamat1
        {
          get
          {
            return this.m_alamat1;
          }
          set
          {
            this.m_alamat1 = value;
          }
        }

        /// <summary>
        /// Assigned and returned unchanged, including null, empty or untrimmed values.
        /// </summary>
        [DataMember]
        [DebuggerHidden]
        [XmlAttribute]
        public string NamaPemilik
        {
          get
          {
            return this.m_namaPemilik;
          }
          set
          {
            this.m_namaPemilik = value;
          }
        }

        /// <summary>
        /// Set and read independently of TarikhBil.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string NoBill
        {
          get
          {
            return this.m_noBill;
          }
          set
          {
            this.m_noBill = value;
          }
        }

        /// <summary>
        /// No key or uniqueness is enforced; two instances may carry the same value.
        /// </summary>
        [DataMember]
        [XmlAttribute]
        [DebuggerHidden]
        public string NoAkaun
        {
          get
          {
            return this.m_noAkaun;
          }
          set
          {
            this.m_noAkaun = value;
          }
        }

        /// <summary>
        /// Stored next to NoAkaun without any link, so updating one leaves the other unchanged.
        /// </summary>
        [XmlAttribute]
        [DebuggerHidden]
        [DataMember]
        public string NoAkaunLama
        {
          get
          {
            return this.m_noAkaunLama;
          }
          set
          {
            this.m_noAkaunLama = value;
          }
        }

        /// <summary>
        /// Held as text like the other identifiers here, so leading zeros in the assigned value are
        /// kept.
        /// </summary>
        [DataMember]
        [XmlAttribute]
        [DebuggerHidden]
        public string NoAUID
        {
          get
          {
            return this.m_noAUID;
          }
          set
          {
            this.m_noAUID = value;
          }
        }
    }
}
