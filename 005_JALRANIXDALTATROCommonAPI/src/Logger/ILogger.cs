using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace JALRANIX.DALTATRO.Common.API.Logger
{
	/// <summary>
	/// An interface defining a logger that works for JALRANIX.DALTATRO
	/// </summary>
	public interface ILogger
	{
		/// <summary>
		/// The caller member name is filled in by the compiler when it is omitted; flush defaults
		/// to true.
		/// </summary>
		void AddLine([Localizable(false)]string txt, bool flush = true, [CallerMemberName]string callerMember = "");
		/// <summary>
		/// Overload that tags a line with a module code instead of the caller's name.
		/// </summary>
		void AddLine([Localizable(false)]string txt, [Localizable(false)]string moduleCode, bool flush = true);
	}
}
