/*
 * Exposes two migration steps, copying content and moving modules, each passed straight to the
 * data provider singleton.
 */
using DotNetNuke.Common.Utilities; 
 
 
namespace ZalneLix.ContentBuilder.BAL 
{
    class MigrationFromCBLite
    {
        public void CopyContentFromCBLite()
        {
            DataProvider.Instance().CopyContentFromCBLite();
        }

        public void MoveCBLiteModulesToCB()
        {
            DataProvider.Instance().MoveCBLiteModulesToCB();
        }
    }
} 
