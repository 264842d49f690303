/*
 * Entity Framework ObjectContext that exposes the ServerChecks entity set used by
 * DorrizaRepository. All three constructors name the same DorrizaEntities container and turn on
 * lazy loading. They differ only in whether the connection comes from the config name, a
 * connection string or an existing EntityConnection.
 */
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.EntityClient;

namespace RendaVex.Models
{
    public class DorrizaEntities : ObjectContext
    {
        #region Constructors

        public DorrizaEntities()
            : base("name=DorrizaEntities", "DorrizaEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        public DorrizaEntities(string connectionString)
            : base(connectionString, "DorrizaEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        public DorrizaEntities(EntityConnection connection)
            : base(connection, "DorrizaEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        #endregion

        #region ObjectSet Properties

        public ObjectSet<ServerCheck> ServerChecks
        {
            get
            {
                // The set is created on first access and then reused for the life of this context
                // instance.
                if ((_ServerChecks == null))
                {
                    _ServerChecks = CreateObjectSet<ServerCheck>("ServerChecks");
                }
                return _ServerChecks;
            }
        }
        private ObjectSet<ServerCheck> _ServerChecks;

        #endregion

        #region AddTo Methods
    
        /// <summary>
        /// Adds a new object to the ServerChecks EntitySet.
        /// </summary>
        public void AddToServerChecks(ServerCheck serverCheck)
        {
            // This only marks the entity as Added; nothing reaches the database until SaveChanges.
            base.AddObject("ServerChecks", serverCheck);
        }

        #endregion

    }
}
