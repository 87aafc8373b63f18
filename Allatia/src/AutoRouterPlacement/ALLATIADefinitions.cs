/*
 * Declares two enums: candidate sources (group, file, pole database) and target kinds.
 */
namespace AutoRouterPlacement
{
    public enum CandidateType
    {
        Group,
        File,
        PoleDatabase
    }
    public enum TargetType
    {
        Installed,
        Candidate,
        New
    }
}
