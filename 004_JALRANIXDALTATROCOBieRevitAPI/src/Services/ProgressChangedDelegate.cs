/*
 * Callback signature used by the services' ProgressChanged events: a percentage plus a text
 * description.
 */
namespace JALRANIX.DALTATRO.COBie.Revit.API.Services
{
  public delegate void ProgressChangedDelegate(double percent, string description);
}
