/*
 * Implements IStarMentorPlayer with freely settable auto-properties for role ID, sex type and role
 * name.
 */
using System;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class StarMentorPlayerImp : IStarMentorPlayer
            {
                #region IStarMentorPlayer 成员

                public StarMentorPlayerImp()
                {

                }

                public uint RoleID
                {
                    get;
                    set;
                }

                public Sex_Type SexType
                {
                    get;
                    set;
                }

                /// <summary>
                /// Typed System.Object rather than string, so readers must cast it or call
                /// ToString; it starts null.
                /// </summary>
                public System.Object RoleName
                {
                    get;
                    set;
                }

                #endregion


            }
        }
    }
}
