/*
 * Chooses and builds the emitter's proactive caching source based on the kind of source node it is
 * given. ToEmitterModel casts the node to each of four subtypes, then picks one branch. A null
 * node, or a table-notification node with no tables, yields a plain source with the inherited
 * binding. The other cases hand off to a private builder that sets the matching binding and copies
 * its notifications. The entry method sets NotificationTechnique after the builder returns: Server
 * for the SQL Server table kind and Client for every other case. An unrecognized subtype throws.
 */
using System;
using System.Globalization;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Cube;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class ProactiveCachingSourceTranslator
    {
        public static ProactiveCachingSource ToEmitterModel(AstProactiveCachingSourceNode astProactiveCachingSourceNode, IFrameworkItem parentEmitterNode)
        {
            ProactiveCachingSource proactiveCachingSource = null;
            // The casts are made before the null check; with a null node every cast yields null
            // and the first branch is taken.
            var astSqlServerTableNotificationProactiveCachingSourceNode = astProactiveCachingSourceNode as AstSqlServerTableNotificationProactiveCachingSourceNode;
            var astClientInitiatedTableNotificationProactiveCachingSourceNode =
                astProactiveCachingSourceNode as AstClientInitiatedTableNotificationProactiveCachingSourceNode;
            var astQueryNotificationProactiveCachingSourceNode = astProactiveCachingSourceNode as AstQueryNotificationProactiveCachingSourceNode;
            var astIncrementalNotificationProactiveCachingSourceNode =
                astProactiveCachingSourceNode as AstIncrementalNotificationProactiveCachingSourceNode;

            // A missing node means the caching settings are inherited, using the client technique.
            if (astProactiveCachingSourceNode == null)
            {
                proactiveCachingSource = new ProactiveCachingSource(parentEmitterNode)
                {
                    XsiSourceBindingType = XsiProactiveCachingBinding.ProactiveCachingInheritedBinding,
                    NotificationTechnique = NotificationTechnique.Client,
                };
            }
            else if (astSqlServerTableNotificationProactiveCachingSourceNode != null)
            {
                // A SQL Server table-notification node with no tables listed also falls back to
                // the inherited binding, but keeps the server technique.
                if (astSqlServerTableNotificationProactiveCachingSourceNode.TableNotifications.Count == 0)
                {
                    proactiveCachingSource = new ProactiveCachingSource(parentEmitterNode)
                    {
                        XsiSourceBindingType = XsiProactiveCachingBinding.ProactiveCachingInheritedBinding,
                        NotificationTechnique = NotificationTechnique.Server,
                    };
                }
                else
                {
                    // The builder sets only the tables binding and the table list, so the
                    // technique must be assigned here afterwards.
                    proactiveCachingSource = ToTableNotificationProactiveCachingSource(astSqlServerTableNotificationProactiveCachingSourceNode, parentEmitterNode);
                    proactiveCachingSource.NotificationTechnique = NotificationTechnique.Server;
                }
            }
            else if (astClientInitiatedTableNotificationProactiveCachingSourceNode != null)
            {
                // Same as the SQL Server branch, but with the client technique.
                if (astClientInitiatedTableNotificationProactiveCachingSourceNode.TableNotifications.Count == 0)
                {
                    proactiveCachingSource = new ProactiveCachingSource(parentEmitterNode)
                    {
                        XsiSourceBindingType = XsiProactiveCachingBinding.ProactiveCachingInheritedBinding,
                        NotificationTechnique = NotificationTechnique.Client,
                    };
                }
                else
                {
                    proactiveCachingSource = ToTableNotificationProactiveCachingSource(astClientInitiatedTableNotificationProactiveCachingSourceNode, parentEmitterNode);
                    proactiveCachingSource.NotificationTechnique = NotificationTechnique.Client;
                }
            }
            else if (astQueryNotificationProactiveCachingSourceNode != null)
            {
                // Query and incremental sources have no empty-list fallback: they always get their
                // own binding, even with no notifications.
                proactiveCachingSource = ToQueryNotificationProactiveCachingSource(astQueryNotificationProactiveCachingSourceNode, parentEmitterNode);
                proactiveCachingSource.NotificationTechnique = NotificationTechnique.Client;
            }
            else if (astIncrementalNotificationProactiveCachingSourceNode != null)
            {
                proactiveCachingSource = ToIncrementalNotificationProactiveCachingSource(astIncrementalNotificationProactiveCachingSourceNode, parentEmitterNode);
                proactiveCachingSource.NotificationTechnique = NotificationTechnique.Client;
            }
            else
            {
                throw new ArgumentException("The proactive caching source could not be cast to a recognized subtype.", "astProactiveCachingSourceNode");
            }
            // Every branch either assigns proactiveCachingSource or throws, so the returned value
            // is never null.
            return proactiveCachingSource;
        }

        /// <summary>
        /// Shared by both table-notification kinds, it takes their common base type and sets the
        /// tables binding. It adds one table notification per table resource, in source order, each
        /// parented to the new source.
        /// </summary>
        private static ProactiveCachingSource ToTableNotificationProactiveCachingSource(AstTableNotificationProactiveCachingSourceNode astTableNotificationProactiveCachingSource, IFrameworkItem parentItem)
        {
            var tableNotificationProactiveCachingSource = new TableNotificationProactiveCachingSource(parentItem)
            {
                XsiSourceBindingType = XsiProactiveCachingBinding.ProactiveCachingTablesBinding
            };

            foreach (var astTableResourceNode in astTableNotificationProactiveCachingSource.TableNotifications)
            {
                tableNotificationProactiveCachingSource.TableNotifications.Add(ToProactiveCachingTableNotification(astTableResourceNode, tableNotificationProactiveCachingSource));
            }

            return tableNotificationProactiveCachingSource;
        }

        private static ProactiveCachingTableNotification ToProactiveCachingTableNotification(
            AstTableResourceNode astTableResourceNode, IFrameworkItem parentItem)
        {
            // A table without a schema gets a null schema name rather than an empty string.
            return new ProactiveCachingTableNotification(parentItem)
            {
                DbTableName = astTableResourceNode.Table.Name,
                DbSchemaName = astTableResourceNode.Table.Schema == null
                    ? null
                    : astTableResourceNode.Table.Schema.Name
            };
        }

        /// <summary>
        /// Builds a query-binding source that carries the node's refresh interval and one query
        /// notification per query node, each holding only the query text.
        /// </summary>
        private static ProactiveCachingSource ToQueryNotificationProactiveCachingSource(AstQueryNotificationProactiveCachingSourceNode astProactiveCachingSourceNode, IFrameworkItem parentItem)
        {
            var queryNotificationProactiveCachingSource = new QueryNotificationProactiveCachingSource(parentItem)
            {
                XsiSourceBindingType = XsiProactiveCachingBinding.ProactiveCachingQueryBinding,
                RefreshInterval = astProactiveCachingSourceNode.RefreshInterval
            };

            foreach (var astProactiveCachingQueryNotificationNode in astProactiveCachingSourceNode.QueryNotifications)
            {
                queryNotificationProactiveCachingSource.QueryNotifications.Add(ToProactiveCachingQueryNotification(astProactiveCachingQueryNotificationNode, queryNotificationProactiveCachingSource));
            }
            return queryNotificationProactiveCachingSource;
        }

        private static ProactiveCachingQueryNotification ToProactiveCachingQueryNotification(AstProactiveCachingQueryNotificationNode astProactiveCachingQueryNotificationNode, IFrameworkItem parentItem)
        {
            return new ProactiveCachingQueryNotification(parentItem)
            {
                Query = astProactiveCachingQueryNotificationNode.Query
            };
        }

        /// <summary>
        /// Builds an incremental-processing source with the node's refresh interval and one
        /// incremental notification per child node, in source order.
        /// </summary>
        private static ProactiveCachingSource ToIncrementalNotificationProactiveCachingSource(AstIncrementalNotificationProactiveCachingSourceNode astProactiveCachingSourceNode, IFrameworkItem parentEmitterNode)
        {
            var incrementalNotificationProactiveCachingSource = new IncrementalNotificationProactiveCachingSource(parentEmitterNode)
            {
                XsiSourceBindingType = XsiProactiveCachingBinding.ProactiveCachingIncrementalProcessingBinding,
                RefreshInterval = astProactiveCachingSourceNode.RefreshInterval
            };

            foreach (var astProactiveCachingIncrementalNotificationNode in astProactiveCachingSourceNode.IncrementalProcessingNotifications)
            {
                incrementalNotificationProactiveCachingSource.IncrementalProcessingNotifications.Add(ToIncrementalProcessingNotification(astProactiveCachingIncrementalNotificationNode, incrementalNotificationProactiveCachingSource));
            }

            return incrementalNotificationProactiveCachingSource;
        }

        /// <summary>
        /// Copies the processing and notification queries and derives a TableID from the table. A
        /// table Orders in schema Sales gives Orders (Sales); without a schema it is just Orders.
        /// </summary>
        private static ProactiveCachingIncrementalNotification ToIncrementalProcessingNotification(AstProactiveCachingIncrementalNotificationNode astNotificationNode,
            IFrameworkItem parentItem)
        {
            var result = new ProactiveCachingIncrementalNotification(parentItem)
            {
                ProcessingQuery = astNotificationNode.ProcessingQuery,
                Query = astNotificationNode.Query,
            };

            if (astNotificationNode.Table.Schema == null)
            {
                result.TableID = astNotificationNode.Table.Name;
            }
            else
            {
                result.TableID = string.Format(
                    CultureInfo.InvariantCulture,
                    "{0} ({1})",
                    astNotificationNode.Table.Name,
                    astNotificationNode.Table.Schema.Name);
            }

            return result;
        }
    }
}
