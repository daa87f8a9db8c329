/*
 * Extends the unit of work with a queryable set of preferred zip password records.
 */
using Telerik.OpenAccess;
using System.Linq;

namespace DbAccess
{
	public interface IDbContextUnitOfWork: IUnitOfWork
	{
		IQueryable<PreferredZipPassword> PreferredZipPasswords { get ; }
	}
}
