/*
 * Plain data carrier for naming answers, whose ObjectType Option.SetRoomOrSpace rewrites when the
 * room or space choice changes.
 */
namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
    public class NamingArgs
    {
        public bool IsNumber { get; set; }
        public WizardEnums.NamingObjectTypes ObjectType { get; set; }
        public WizardEnums.PhaseOptions PhaseOption { get; set; }
        public WizardEnums.PhaseStatusOptions PhaseStatusOption { get; set; }
    }
}
