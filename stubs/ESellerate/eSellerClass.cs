// TEMPORARY PLACEHOLDER (baseline so that the tree compiles): delete this file once the real classes land.
using System;
using System.Collections.Generic;
using System.Xml;
namespace ESELLERATECONTROL350Lib
{
    public class eSellerClass
    {
        public int ValidateSerialNumber(string serialNumber, string name, string extraData, string publisherKey) { throw null; }   // used@ TechWriterLicenseProvider.cs:113
        public int Purchase(string publisherId, string storeCode, string a3, string a4, string a5, string a6, int a7, string a8, string a9, string a10, string a11, string a12) { throw null; }   // used@ TechWriterLicenseProvider.cs:140
        public int GetSerialNumberCount() { throw null; }   // used@ TechWriterLicenseProvider.cs:146
        public string GetSerialNumber(int index) { throw null; }   // used@ TechWriterLicenseProvider.cs:147
        public string GetSerialNumberKey(int index) { throw null; }   // used@ TechWriterLicenseProvider.cs:148
    }
}
