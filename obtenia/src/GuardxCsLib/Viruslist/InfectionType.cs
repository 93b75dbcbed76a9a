/*
 * Enumerates infection kinds: virus, PUA, or Unknown when unclassified.
 */
namespace GuardxCsLib.Viruslist
{
    public enum InfectionType { Unknown, Virus, PUA }
}
