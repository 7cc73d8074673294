// Stand-in for Stan's Assets' SA.Common.Pattern.Singleton<T>: one shared instance of a plug-in
// service, made at first use.
namespace SA.Common.Pattern
{
	/// <summary>
	/// Gives the one instance of T, created on first access.
	/// </summary>
	public static class Singleton<T> where T : class, new()
	{
		private static T	m_Instance = null;

		public static T		Instance
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = new T();
				}
				return (m_Instance);
			}
		}
	}
}
