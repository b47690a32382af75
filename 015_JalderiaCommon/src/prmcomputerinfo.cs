using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
}
