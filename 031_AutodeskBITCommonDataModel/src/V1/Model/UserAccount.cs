/*
 * Immutable pair of an account id and a flag marking it as a team account.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Model;

public class UserAccount
{
    public UserAccount(string id, bool isTeam)
    {
        Id = id;
        IsTeam = isTeam;
    }
    public string Id { get; }
    public bool IsTeam { get; }
}
