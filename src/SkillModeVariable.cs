/// <summary>
/// Named in a using directive; it holds nothing.
/// </summary>
namespace SkillModeVariable
{
}
