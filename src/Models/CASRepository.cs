/*
 * Declares an empty interface and a class implementing it; neither has any members.
 */
namespace CAS.Models
{
    public interface ICAS
    {
    }

    public class CASRepository : ICAS
    {
    }
}
