/*
 * Lists, shows, creates, edits and deletes server checks for a signed-in user; the class filter
 * sends anyone Authentication rejects to the login page before any action runs. Each action builds
 * its own DorrizaRepository, which converts between the ServerCheckModel the views bind and the
 * stored entity. Save failures come back from the repository as false and become a model error on
 * the same form, while exceptions are logged and a view without a model is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using NLog;
using RendaVex.Models;
using RendaVex.Properties;

namespace RendaVex.Controllers
{
    /// <summary>
    /// OnActionExecuting of this filter runs before every action in the class, GETs included.
    /// </summary>
    [RequiresAuthentication()]
    public class SettingsController : Controller
    {
          private static Logger logger = LogManager.GetCurrentClassLogger();
        //
        // GET: /Settings/

        public ActionResult Index()
        {
            // Runs before the list is read, so anything it writes is already in the rows this page
            // shows.
            if (Settings.Default.RunChecksOnStatusLoad)
                new ServerCheckRunner().RunDueChecks();
            DorrizaRepository repo = new DorrizaRepository();
            List<ServerCheckModel> scmlist = repo.GetServerCheckModelList();
            return View(scmlist);
        }

        //
        // GET: /Settings/Details/5

        public ActionResult Details(int id)
        {
            DorrizaRepository repo = new DorrizaRepository();
            // An unknown id yields a blank model with Id 0 rather than null, so the view still
            // gets a model.
            ServerCheckModel scm = repo.GetServerCheckModel(id);
            return View(scm);
        }

        //
        // GET: /Settings/Create

        public ActionResult Create()
        {
            ServerCheckModel scm = new ServerCheckModel();
            return View(scm);
        } 

        //
        // POST: /Settings/Create

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Create(ServerCheckModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    DorrizaRepository repo = new DorrizaRepository();
                    if (repo.AddServerCheck(model))
                        return RedirectToAction("Index");
                    ModelState.AddModelError("", "The check was not saved");
                    return View(model);
                }
                catch (Exception ex)
                {
                    // The inner exception is logged separately as well, because its text carries
                    // the database error.
                    logger.Error("Setting/create threw error:\n{0}\n\n{1}", ex.ToString(), ex.InnerException == null ? string.Empty : ex.InnerException.ToString());   
                    return View();
                }
            }
            else
            {
                logger.Warn("Settings/Create Model State came back invalid from create action"); 
                // Redirecting to a fresh GET drops the typed values and the validation messages.
                return RedirectToAction("Create");
            }
        }
        
        //
        // GET: /Settings/Edit/5
 
        public ActionResult Edit(int id)
        {
            DorrizaRepository repo = new DorrizaRepository();
            ServerCheckModel scm = repo.GetServerCheckModel(id);
            return View(scm);
        }

        //
        // POST: /Settings/Edit/5

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Edit(int id, ServerCheckModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    DorrizaRepository repo = new DorrizaRepository();
                    // The stored values are loaded first and the form values are laid over them,
                    // so anything the form does not post keeps its stored value.
                    ServerCheckModel scm = repo.GetServerCheckModel(id);
                    UpdateModel(scm); // the form binds no [ReadOnly(true)] property: the last results stay as stored
                    // If the id was not found, the loaded model has Id 0. Unless a row with Id 0
                    // exists, UpdateServerCheck's First throws, and the catch below logs the
                    // exception and returns a view without a model.
                    if (repo.UpdateServerCheck(scm))
                        return RedirectToAction("Index");
                    ModelState.AddModelError("", "The check was not saved");
                    return View(scm);
                }
                catch (Exception ex)
                {
                    logger.Error("Settings/Edit threw error:\n{0}\n\n{1}", ex.ToString(), ex.InnerException == null ? string.Empty : ex.InnerException.ToString());   
                    return View();
                }
            }
            else
            {
                logger.Warn("Settings/Edit Model State came back invalid from create action");
                // Unlike Create, an invalid edit goes back to the list instead of the form.
                return RedirectToAction("Index");
            }
        }

        //
        // GET: /Settings/Delete/5
 
        public ActionResult Delete(int id)
        {
            // The confirmation view gets no model; the check is not loaded here.
            return View();
        }

        //
        // POST: /Settings/Delete/5

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Delete(int id, FormCollection collection)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    DorrizaRepository repo = new DorrizaRepository();
                    // DeleteServerCheck returns false for an unknown id, which leads to the error
                    // message below.
                    if (repo.DeleteServerCheck(id))
                        return RedirectToAction("Index");
                    ModelState.AddModelError("", "The check was not deleted");
                    return View();
                }
                catch
                {
                    return View();
                }
            }
            else
            {
                logger.Warn("Settings/Delete Model State came back invalid from create action");
                return View();
            }
        }
    }
}
