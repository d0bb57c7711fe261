/*
 * Defines a contract with parameterless Start and Stop methods, neither returning a value.
 */
namespace Privevex.Noah.NoahAPI
{
	public interface INoahExtension
	{
		void Start();

		void Stop();
	}
}
