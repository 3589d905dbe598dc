/*
 * Read-only parts of an ID: account, card code, country code, bare ID and full ID.
 */
namespace Premium.Data
{
	public interface IIDCode
	{
		string Account { get; }
		string CardCode { get; }
		string CountryCode { get; }
		string ID { get; }
		string FullID { get; }
	}
}
