using System;
using CRMAdminDashboard.CrmSvc;

using System.Xml.Serialization;
using System.IO;
using System.Collections;

namespace CRMAdminDashboard
{
    public class CachingCrmService
    {
        private Hashtable _cache = new Hashtable();

        private XmlSerializer _serializerQueryBase = new XmlSerializer(typeof(QueryBase));
        private XmlSerializer _serializerBusinessEntityCollection = new XmlSerializer(typeof(BusinessEntityCollection));
        private XmlSerializer _serializerRetrieveRequest = new XmlSerializer(typeof(RetrieveRequest));
        private XmlSerializer _serializerBusinessEntity = new XmlSerializer(typeof(BusinessEntity));
        private XmlSerializer _serializerRequest = new XmlSerializer(typeof(Request));
        private XmlSerializer _serializerResponse = new XmlSerializer(typeof(Response));

        private CrmService _svcHandle = new CrmService();

        public System.Net.ICredentials Credentials
        {
            set { _svcHandle.Credentials = value; }
            get { return _svcHandle.Credentials; }
        }

        public CrmAuthenticationToken CrmAuthenticationTokenValue
        {
            set { _svcHandle.CrmAuthenticationTokenValue = value; }
            get { return _svcHandle.CrmAuthenticationTokenValue; }
        }

        public string Url
        {
            set { _svcHandle.Url = value; }
            get { return _svcHandle.Url; }
        }

        public void InvalidateCache()
        {
            _cache.Clear();
        }

        public Response Execute(Request request)
        {
            // Only reads are answered from the cache. A request that changes data always
            // reaches the server, and the answers read before it may no longer hold.
            if (!(request is WhoAmIRequest || request.GetType().Name.StartsWith("Retrieve")))
            {
                _cache.Clear();
                return _svcHandle.Execute(request);
            }
            using (StringWriter writer = new StringWriter())
            {
                _serializerRequest.Serialize(writer, request);
                string xml = writer.ToString();

                if (_cache.ContainsKey(xml))
                {
                    using (StringReader reader = new StringReader((string)_cache[xml]))
                    {
                        return (Response)_serializerResponse.Deserialize(reader);
                    }
                }
                else
                {
                    Response response = _svcHandle.Execute(request);

                    using (StringWriter writer2 = new StringWriter())
                    {
                        _serializerResponse.Serialize(writer2, response);
                        _cache[xml] = writer2.ToString();

                        return response;
                    }
                }
            }
        }

        public BusinessEntityCollection RetrieveMultiple(QueryBase query)
        {
            using (StringWriter writer = new StringWriter())
            {
                _serializerQueryBase.Serialize(writer, query);
                string xml = writer.ToString();

                if (_cache.ContainsKey(xml))
                {
                    using (StringReader reader = new StringReader((string)_cache[xml]))
                    {
                        return (BusinessEntityCollection)_serializerBusinessEntityCollection.Deserialize(reader);
                    }
                }
                else
                {
                    BusinessEntityCollection beCollection = _svcHandle.RetrieveMultiple(query);

                    using (StringWriter writer2 = new StringWriter())
                    {
                        _serializerBusinessEntityCollection.Serialize(writer2, beCollection);
                        _cache[xml] = writer2.ToString();

                        return beCollection;
                    }
                }
            }
        }

        [Serializable]
        public class RetrieveRequest
        {
            public string EntityName { get; set; }
            public Guid Id { get; set; }
            public ColumnSetBase ColumnSet { get; set; }
        }

        public BusinessEntity Retrieve(string entityName, Guid id, ColumnSetBase columnSet)
        {
            RetrieveRequest request = new RetrieveRequest();
            request.EntityName = entityName;
            request.Id = id;
            request.ColumnSet = columnSet;

            using (StringWriter writer = new StringWriter())
            {
                _serializerRetrieveRequest.Serialize(writer, request);
                string xml = writer.ToString();

                if (_cache.ContainsKey(xml))
                {
                    using (StringReader reader = new StringReader((string)_cache[xml]))
                    {
                        return (BusinessEntity)_serializerBusinessEntity.Deserialize(reader);
                    }
                }
                else
                {
                    BusinessEntity be = _svcHandle.Retrieve(entityName, id, columnSet);

                    using (StringWriter writer2 = new StringWriter())
                    {
                        _serializerBusinessEntity.Serialize(writer2, be);
                        _cache[xml] = writer2.ToString();

                        return be;
                    }
                }
            }
        }

        public BusinessEntity RetrieveNoCache(string entityName, Guid id, ColumnSetBase columnSet)
        {
            RetrieveRequest request = new RetrieveRequest();
            request.EntityName = entityName;
            request.Id = id;
            request.ColumnSet = columnSet;

            using (StringWriter writer = new StringWriter())
            {
                _serializerRetrieveRequest.Serialize(writer, request);
                string xml = writer.ToString();

                BusinessEntity be = _svcHandle.Retrieve(entityName, id, columnSet);

                using (StringWriter writer2 = new StringWriter())
                {
                    _serializerBusinessEntity.Serialize(writer2, be);
                    _cache[xml] = writer2.ToString();

                    return be;
                }
            }           
        }

        public Guid Create(BusinessEntity entity)
        {
            return _svcHandle.Create(entity);
        }

        public void Update(BusinessEntity entity)
        {
            _svcHandle.Update(entity);
        }

        public void Delete(string entityName, Guid id)
        {
            _svcHandle.Delete(entityName, id);
        }
    }
}
