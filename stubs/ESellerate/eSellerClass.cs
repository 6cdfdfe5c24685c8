// STAND-IN for the eSellerate 3.50 billing and licence control (COM, ESELLERATECONTROL350Lib), which
// can't be had here. It holds only the members TechWriterLicenseProvider calls. It sells nothing and
// validates nothing: every serial number is refused and every purchase answers unpaid.
namespace ESELLERATECONTROL350Lib
{
	/// <summary>
	/// Stand-in for the eSellerate control's class.
	/// </summary>
	public class eSellerClass
	{
		/// <summary>
		/// The result of a purchase that was not paid for (0 would mean paid).
		/// </summary>
		public const int PurchaseNotPaid = -1;

		/// <summary>
		/// Validates a serial number for a name; a result above 0 means valid. Always 0: refused.
		/// </summary>
		public int ValidateSerialNumber(string serialNumber, string name, string extraData, string publisherKey)
		{
			return 0;
		}

		/// <summary>
		/// Starts a purchase in the store; 0 means paid. Always answers unpaid.
		/// </summary>
		public int Purchase(string publisherId, string storeCode, string a3, string a4, string a5, string a6, int a7, string a8, string a9, string a10, string a11, string a12)
		{
			return PurchaseNotPaid;
		}

		/// <summary>
		/// The count of serial numbers bought in this session: none.
		/// </summary>
		public int GetSerialNumberCount()
		{
			return 0;
		}

		/// <summary>
		/// The serial number bought at the index; as none are bought, none is there.
		/// </summary>
		public string GetSerialNumber(int index)
		{
			throw new System.ArgumentOutOfRangeException("index");
		}

		/// <summary>
		/// The name the serial number at the index was bought for; as none are bought, none is there.
		/// </summary>
		public string GetSerialNumberKey(int index)
		{
			throw new System.ArgumentOutOfRangeException("index");
		}
	}
}
