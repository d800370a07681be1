/*
 * Describes one answer choice in the wizard: its text, the page it leads to and the arguments
 * passed along with it. SetRoomOrSpace fills the <RoomOrSpace> placeholder and keeps AnswerArgs in
 * step with the choice.
 */
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using System.ComponentModel;
using System.Windows.Media;

namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
    public class Option
    {
        /// <summary>
        /// Holds the unfilled PrimaryText captured on the first SetRoomOrSpace call, so later calls
        /// rebuild from it instead of from already filled text; for example "Name of
        /// &lt;RoomOrSpace&gt;" becomes "Name of ROOM", and a later call with Space gives "Name of
        /// SPACE".
        /// </summary>
        private string _primaryTemplate = string.Empty;
        private WizardEnums.RoomSpaceOptions _roomOpt;

        public string PrimaryText { get; set; } 
        public string DescriptionText { get; set; }

        [Localizable(false)]
        public string NextPageId { get; set; }

        public object AnswerArgs { get; set; }

        public bool GenerateInstanceFilter { get; set; } 
        public ImageSource ButtonImage { get; set; }

        public bool HasButtonImage => ButtonImage != null;

        public WizardEnums.RoomSpaceOptions RoomSpaceOption => _roomOpt;

        public void SetRoomOrSpace(WizardEnums.RoomSpaceOptions opt)
        {
            _roomOpt = opt;
            if (string.IsNullOrEmpty(_primaryTemplate))
                _primaryTemplate = PrimaryText;
            PrimaryText = _primaryTemplate.Replace("<RoomOrSpace>", opt.ToString().ToUpper());

            switch (AnswerArgs)
            {
                // Naming arguments keep their object and only receive the matching object type.
                case NamingArgs naga:
                    naga.ObjectType = opt == WizardEnums.RoomSpaceOptions.Room ? WizardEnums.NamingObjectTypes.Room : WizardEnums.NamingObjectTypes.Space;
                    break;
                // With no answer arguments, or a choice set by an earlier call, the choice itself
                // becomes the answer. Any other argument type is left unchanged.
                case null:
                case WizardEnums.RoomSpaceOptions:
                    AnswerArgs = opt;
                    break;
            }
        }
    }
}
