using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace Premium.MFService
{
	[GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
	[SerializableAttribute()]
	[XmlTypeAttribute(Namespace = "http://www.mf.gov.pl/uslugiBiznesowe/uslugiDomenowe/AP/WeryfikacjaVAT/2018/03/01")]
	public enum TKodWeryfikacjiVAT
	{

		/// <remarks/>
		N,

		/// <remarks/>
		C,

		/// <remarks/>
		Z,

		/// <remarks/>
		I,

		/// <remarks/>
		D,

		/// <remarks/>
		X,
	}

}
#pragma warning restore 1591
