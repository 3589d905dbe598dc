/*
 * Contract for checking an ID code and exposing the wrong value, with before and after processing
 * steps that receive the Ninject kernel.
 */
using Ninject;

namespace Premium.Data.IDProcessers
{
	public interface IIDProcesser
	{
		IIDCode IDCode { get; }
		bool IsValidID();
		string WrongID { get; }
		void ProcessBefore(IKernel kernel, int formCount, string formType, string formUid);
		void ProcessAfter(IKernel kernel);

	}
}
