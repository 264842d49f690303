/*
 * Reads and writes server checks through one DorrizaEntities context per repository instance. It
 * converts between the stored ServerCheck entity and the ServerCheckModel the controllers and
 * views bind. Writes change a tracked entity or add a new one and then call SaveChanges, turning a
 * save exception into a logged false, while reads map each entity into a fresh model. Because the
 * context lives as long as the repository, entities read earlier stay tracked by it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;

namespace RendaVex.Models
{
    public class DorrizaRepository
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        private DorrizaEntities context = new DorrizaEntities();

        public ServerCheckModel GetServerCheckModel(int id)
        {
            // No match gives null, which becomes a blank model with Id 0 rather than an exception.
            var serverCheck = context.ServerChecks.Where(sc => sc.Id == id).FirstOrDefault();
            if (serverCheck != null)
                return ServerCheckDbToModel(serverCheck);
            else
            {
                logger.Warn("GetServerCheckModel didn't match to id and return no records, new ServerCheckModel class returned");
                return new ServerCheckModel();
            }
        }

        public bool UpdateServerCheck(ServerCheckModel scm)
        {
            // First throws when no row matches. This sits outside the try, so that exception
            // reaches the caller instead of becoming false.
            var target = context.ServerChecks.First(x => x.Id == scm.Id);
            // Every field is copied onto the tracked entity so change tracking sees the changes.
            // Id is copied too, but it equals the matched key, so the entity's Id setter reports
            // no change.
            target = ServerCheckModelToDb(scm, target);
            try
            {
                context.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                logger.Error("UpdateServerCheck threw error:\n{0}\n\n{1}", ex.ToString(), ex.InnerException == null ? string.Empty : ex.InnerException.ToString());   
                return false;
            }
        }

        public bool UpdateServerCheckList(List<ServerCheckModel> scml)
        {
            foreach (var scm in scml)
	        {
		 // Each check is saved by its own SaveChanges, so an earlier one stays saved if a later
		 // one fails.
		 UpdateServerCheck(scm); 
	        }
            return true;
        }

        public bool AddServerCheck(ServerCheckModel scm)
        {
            var db = ServerCheckModelToDb(scm);
            
            try
            {
                context.AddToServerChecks(db);
                context.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                logger.Error("AddServerCheck threw error:\n{0}\n\n{1}", ex.ToString(), ex.InnerException == null ? string.Empty : ex.InnerException.ToString());   
                return false;
            }
            
        }

        public bool DeleteServerCheck(int id)
        {
            try
            {
                // Here First is inside the try, so an unknown id is logged and returns false
                // instead of throwing to the caller.
                context.DeleteObject(context.ServerChecks.First(x => x.Id == id));
                context.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                logger.Error("DeleteServerCheck threw error:\n{0}\n\n{1}", ex.ToString(), ex.InnerException == null ? string.Empty : ex.InnerException.ToString());
                return false;
            }
        }

        public List<ServerCheckModel> GetServerCheckModelList()
        {
            return CreateServerCheckModelListFromServerCheckCollection(context.ServerChecks);
        }

        public List<ServerCheckModel> GetServersToCheck()
        {
            // This only builds the query; it runs when the helper below enumerates it.
            var dueChecks = context.ServerChecks.Where(sc => sc.NextCheckDate <= DateTime.Now);
            return CreateServerCheckModelListFromServerCheckCollection(dueChecks);
        }


        #region OtherMethods
        private List<ServerCheckModel> CreateServerCheckModelListFromServerCheckCollection(IQueryable<ServerCheck> iqsc)
        {
            List<ServerCheckModel> scmlist = new List<ServerCheckModel>();

            // Enumerating the queryable runs the database query; each entity is then mapped into a
            // new model.
            foreach (var sc in iqsc)
        
	        {
		        scmlist.Add(ServerCheckDbToModel(sc));
	        }
            return scmlist;
	
        }

        private ServerCheckModel ServerCheckDbToModel(ServerCheck db)
        {
            ServerCheckModel scm = new ServerCheckModel();
            return ServerCheckDbToModel(db, scm);

        }

        private ServerCheckModel ServerCheckDbToModel(ServerCheck db, ServerCheckModel model)
        {
            model.Id = db.Id;
            model.Name = db.Name;
            model.URL = db.URL;
            model.CheckPing = db.CheckPing;
            model.CheckHttp = db.CheckHttp;
            model.Frequency = db.Frequency;
            model.NextCheckDate = db.NextCheckDate;
            model.LastCheckDate = db.LastCheckDate;
            model.Description = db.Description;
            model.IsPingOk = db.IsPingOk;
            model.IsHttpOk = db.IsHttpOk;
            model.IsEnabled = db.IsEnabled;
            model.Message = db.Message;
            return model;
        }

        private ServerCheck ServerCheckModelToDb(ServerCheckModel model)
        {
            ServerCheck db = new ServerCheck();
            return ServerCheckModelToDb(model, db);
        }

        private ServerCheck ServerCheckModelToDb(ServerCheckModel model, ServerCheck db)
        {
            db.Id = model.Id;
            db.Name = model.Name;
            db.URL = model.URL;
            db.CheckPing = model.CheckPing;
            db.CheckHttp = model.CheckHttp;
            db.Frequency = model.Frequency;
            db.NextCheckDate = model.NextCheckDate;
            // A never-checked model stores DateTime.MinValue rather than null, so reading it back
            // gives MinValue, not null.
            db.LastCheckDate = model.LastCheckDate.HasValue ? model.LastCheckDate.Value : DateTime.MinValue;
            // The entity's Description and Message setters are declared non-nullable, so null
            // becomes an empty string before assignment.
            db.Description = model.Description == null ? string.Empty : model.Description;
            db.IsPingOk = model.IsPingOk;
            db.IsHttpOk = model.IsHttpOk;
            db.IsEnabled = model.IsEnabled;
            db.Message = model.Message == null ? string.Empty : model.Message;
            return db;
        }
        #endregion

    }
}
